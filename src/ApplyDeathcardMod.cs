/*
 * Rebuilds a card's deathcard face when its appearance is applied: the four extended properties
 * written at generation are parsed and attached as one modification holding a DeathCardInfo.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace RandomCardGenerator
{
    public class ApplyDeathcardMod : CardAppearanceBehaviour
    {
        public override void ApplyAppearance()
        {
            // Cards already carrying a deathcard mod are skipped, so repeated applications don't
            // stack; an unparsable property yields 0 or false.
            if (!base.Card.Info.Mods.Exists(x => x.deathCardInfo != null))
            {
                int.TryParse(base.Card.Info.GetExtendedProperty("HeadType"), out var headType);
                bool.TryParse(base.Card.Info.GetExtendedProperty("LostEye"), out var lostEye);
                int.TryParse(base.Card.Info.GetExtendedProperty("MouthType"), out var mouthType);
                int.TryParse(base.Card.Info.GetExtendedProperty("EyeType"), out var eyeType);
                base.Card.Info.Mods.Add(new CardModificationInfo()
                {
					deathCardInfo = new DeathCardInfo((CompositeFigurine.FigurineType)headType, mouthType, eyeType)
				    {
					    lostEye = lostEye
				    }
                });
            }
        }
    }
}

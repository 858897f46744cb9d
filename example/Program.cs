/*
 * Runs the plug-in outside the game on the stub libraries and prints what it builds. Main has to
 * call Awake before Start and apply each card's appearances before printing, because the face
 * printed for a card comes only from mods that ApplyAppearance adds to it.
 */
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Card;
using RandomCardGenerator;
using System;
using System.Linq;

namespace Example
{
	// Plays the loader's part (Awake, then Start) and the game's (showing each new card with its
	// appearance behaviours), then prints the pack and the cards.
	public static class Program
	{
		public static void Main()
		{
			Plugin plugin = new Plugin();
			plugin.Awake();
			plugin.Start();

			PackInfo pack = PackManager.GetPackInfo(Plugin.PREFIX);
			Console.WriteLine($"Pack: {pack.Title}");
			Console.WriteLine($"  {pack.Description}");
			Console.WriteLine($"  Valid for: {string.Join(", ", pack.ValidFor)}; texture {pack.Texture?.width}x{pack.Texture?.height}");

			foreach (CardInfo info in CardManager.NewCards)
			{
				foreach (CardAppearanceBehaviour.Appearance appearance in info.appearanceBehaviour)
				{
					// Only appearances added through CardAppearanceBehaviourManager.Add have an
					// entry, and their ids lie past every value of the game's enum, so built-in
					// ones such as RareCardBackground find none and are skipped.
					Type behaviourType = CardAppearanceBehaviourManager.AllAppearances.Find(x => x.Id == appearance)?.BehaviourType;
					if (behaviourType != null)
					{
						CardAppearanceBehaviour behaviour = (CardAppearanceBehaviour)Activator.CreateInstance(behaviourType);
						behaviour.Card = new Card { Info = info };
						behaviour.ApplyAppearance();
					}
				}
				// Bones are shown whenever bonesCost is above 0, otherwise blood; the tests expect
				// every card to carry only one of the two costs.
				string cost = info.bonesCost > 0 ? $"{info.bonesCost} bones" : $"{info.bloodCost} blood";
				string faces = string.Join(", ", info.Mods.Where(x => x.deathCardInfo != null).Select(x => $"head {(int)x.deathCardInfo.headType}, mouth {x.deathCardInfo.mouthIndex}, eyes {x.deathCardInfo.eyesIndex}, lost eye {x.deathCardInfo.lostEye}"));
				Console.WriteLine($"{info.name} \"{info.displayedName}\" {info.attack}/{info.health} {cost} [{string.Join(", ", info.abilities)}] [{string.Join(", ", info.metaCategories)}] face: {faces}");
			}
		}
	}
}

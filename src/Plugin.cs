/*
 * Generates random cards at load and registers them with the card manager. Awake first registers
 * the ApplyDeathcardMod appearance, whose id each card references, then seeds one Random from the
 * hash of the device identifier and draws all commons, then all rares, from it. Every helper pulls
 * from that same generator, so changing the order or number of rand calls reshuffles every later
 * card. Start then sets pack metadata for PREFIX.
 */
using BepInEx;
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Random = System.Random;

namespace RandomCardGenerator
{
	[BepInPlugin(GUID, NAME, VERSION)]
	public class Plugin : BaseUnityPlugin
	{
		public const string GUID = "norrivia.inscryption.randomcardgen";
		public const string NAME = "Random Card Generator";
		public const string VERSION = "1.0.0";
		public const string PREFIX = "kayceesrcg";

		/// <summary>
		/// Sets both the card count in Awake and the number quoted in the pack description.
		/// </summary>
		public static int NumCardsToGenerate = 1000;

		public static CardAppearanceBehaviour.Appearance deathcardmod;
		/// <summary>
		/// Filled on the first ApplyDeathcardAppearance call and then reused for every card.
		/// </summary>
		public static GameObject deathcardPortrait;

		public void Awake()
		{
			// Create an appearance for the deathcard
			deathcardmod = CardAppearanceBehaviourManager.Add(
			guid: GUID,
			appearanceName: "ApplyDeathcardMod",
			behaviourType: typeof(ApplyDeathcardMod)).Id;

			// Create the random cards
			int rareAmt = (NumCardsToGenerate / 10);
			int commonAmt = NumCardsToGenerate - rareAmt;
			int uniqueHash = SystemInfo.deviceUniqueIdentifier.GetHashCode();
			Random rand = new Random(uniqueHash);
			for (int i = 0; i < commonAmt; i++)
			{
				RandomlyGenerateCard(rand, i, false);
			}
			for (int i = 0; i < rareAmt; i++)
			{
				RandomlyGenerateCard(rand, i, true);
			}
		}

		public void Start()
		{
			// Any exception while configuring the pack is swallowed, so the cards stay registered
			// without these pack settings.
			try
			{
				PackInfo randCards = PackManager.GetPackInfo(PREFIX);
				randCards.Title = "Kaycee's Random Card Generator";
				randCards.SetTexture(TextureHelper.GetImageAsTexture("randomcardpack.png", Assembly.GetExecutingAssembly(), FilterMode.Point));
				randCards.Description = $"Adds {NumCardsToGenerate} randomly generated cards unique for each user.";
				randCards.ValidFor.Add(PackInfo.PackMetacategory.LeshyPack);
			}
			catch
			{
				// Ignore
			}
		}

		private static readonly string[] NAMES = new string[]
		{
			"Barry",
			"Bolt",
			"Gear",
			"Zap",
			"Rust",
			"Clain",
			"Clank",
			"Tank",
			"Gun",
			"Shoot",
			"Maksim",
			"Wilkin",
			"Kaycee",
			"Hobbes",
			"Grind",
			"Blast",
			"Crash",
			"Moon",
			"Zip",
			"Louis",
			"Reginald",
			"Kaminski"
		};
		/// <summary>
		/// Picking one of these sigils buys a card with no reserved health its guaranteed health
		/// point.
		/// </summary>
		public static List<Ability> attackSigils = new List<Ability>
		{
			Ability.BuffNeighbours,
			Ability.Submerge,
			Ability.DoubleStrike,
			Ability.DrawCopyOnDeath,
			Ability.AllStrike,
			Ability.Sharp,
			Ability.RandomAbility,
		};

		public static void RandomlyGenerateCard(Random rand, int index, bool israre)
		{
			bool hasBonesCost = rand.Next(0, 5) == 0;
			// The upper bound of Next is exclusive: cards flagged hasBonesCost roll 2 to 8, the
			// rest roll 1 to 2, or 1 to 3 one time in five.
			int cost = rand.Next(hasBonesCost ? 2 : 1, hasBonesCost ? 9 : (rand.Next(0, 5) == 0 ? 4 : 3));
			int minSafeHealth = (rand.Next(0, 5) == 0 ? 0 : 1);
			// statSwap ends at 1 only when both coin flips land 1, so one card in four loses
			// budget through it.
			int statSwap = rand.Next(0, 2);
			if (statSwap == 1)
			{
				statSwap = rand.Next(0, 2);
			}
			// Budget worked example: cost 2, no bones flag, statSwap 0, common and minSafeHealth
			// 1 gives 6 + 3 - 1 = 8 points.
			int statPoints = (cost * (hasBonesCost ? 1 : 3)) + (hasBonesCost ? 0 : cost - statSwap + Mathf.Max(cost - (statSwap + 1), 0)) + (israre ? 3 : 1) - (minSafeHealth * 2);

			// Candidates are Part1Modular abilities whose power level fits the remaining budget;
			// the list is refiltered after each pick.
			List<AbilityInfo> abilities = ScriptableObjectLoader<AbilityInfo>.AllData.FindAll(x => x.metaCategories.Contains(AbilityMetaCategory.Part1Modular));
			abilities.RemoveAll(x => x.powerLevel > statPoints);

			float abilityChance = 0.25f;

			List<Ability> abilityList = new List<Ability>();
			// abilityChance rises by 0.25 per pick, so the loop goes on with odds 0.75, 0.5 and
			// 0.25 and stops at three sigils, as NextDouble never exceeds 1.0.
			while (abilities.Count > 0 && rand.NextDouble() > abilityChance)
			{
				AbilityInfo chosenAbility = abilities[rand.Next(0, abilities.Count)];
				abilityList.Add(chosenAbility.ability);
				statPoints -= chosenAbility.powerLevel;

				// The reserved health point costs 2 budget points and is only bought when
				// affordable.
				if (attackSigils.Contains(chosenAbility.ability) && minSafeHealth <= 0 && statPoints >= 2)
				{
					minSafeHealth = 1;
					statPoints -= 2;
				}

				abilities.Remove(chosenAbility);
				abilities.RemoveAll(x => x.powerLevel > statPoints);
				abilityChance += 0.25f;
			}

			// Attack takes a random share of the rest and health costs 2 points each, an odd
			// leftover going to attack: 8 points with a roll of 3 leave 5, giving 2 health and 4
			// attack, so att 5 and hp 3 when minSafeHealth is 1.
			int attackPoints = rand.Next(0, statPoints + 1);
			statPoints -= attackPoints;
			int healthPoints = (statPoints / 2);
			if (statPoints - (healthPoints * 2) > 0)
			{
				attackPoints += (statPoints - (healthPoints * 2));
			}
			int hp = healthPoints + minSafeHealth;
			int att = 1 + attackPoints;
			// Internal names are RandomCard{index} or RandomRareCard{index} under PREFIX; the
			// portrait path is empty and the look comes from the deathcard appearance set below.
			CardInfo card = InscryptionAPI.Card.CardManager.New(
				PREFIX,
				$"Random{(israre ? "Rare" : "")}Card{index}",
				RandomlyGenerateNameBountyHunterStyle(rand),
				att,
				hp,
				string.Empty);

			card.AddAbilities(abilityList.ToArray());
			ApplyDeathcardAppearance(rand, card);

			card.temple = CardTemple.Nature;
			if (israre)
			{
				card.AddMetaCategories(CardMetaCategory.Rare);
				card.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
			} else
			{
				// Commons appear at choice nodes and trader offers; rares get only the Rare
				// category and background.
				card.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer);
			}
			// Cards flagged hasBonesCost get a bones cost, and other cards get a blood cost
			// equal to the rolled cost.
			if (hasBonesCost)
			{
				card.SetBonesCost(cost);
			} else
			{
				card.SetBloodCost(cost);
			}
		}
		public static void ApplyDeathcardAppearance(Random rand, CardInfo card)
		{
			card.AddAppearances(
				Plugin.deathcardmod,
				CardAppearanceBehaviour.Appearance.MakeNodeAnimation);
			card.animatedPortrait = deathcardPortrait ??= CardLoader.GetCardByName("!DEATHCARD_BASE").animatedPortrait;
			DeathCardInfo deathInfo = RandomizeDeathCardInfo(rand);
			// ApplyDeathcardMod parses these properties back into a DeathCardInfo when the
			// appearance is applied.
			card.SetExtendedProperty("HeadType", (int)deathInfo.headType);
			card.SetExtendedProperty("LostEye", deathInfo.lostEye);
			card.SetExtendedProperty("MouthType", deathInfo.mouthIndex);
			card.SetExtendedProperty("EyeType", deathInfo.eyesIndex);
		}
		public static DeathCardInfo RandomizeDeathCardInfo(Random rand)
		{
			// Head type is drawn from 0 to 7, mouth and eyes from 0 to 5, and a lost eye comes up
			// one time in five.
			return new DeathCardInfo(
				(CompositeFigurine.FigurineType)rand.Next(0, 8),
				rand.Next(0, 6),
				rand.Next(0, 6))
			{
				lostEye = rand.Next(0, 5) == 0
			};
		}

		public static string RandomlyGenerateName(Random rand)
		{
			// Half the time returns a bounty hunter style name, otherwise an empty string.
			if (rand.Next(0, 2) == 0)
				return RandomlyGenerateNameBountyHunterStyle(rand);
			return "";
		}

		private static readonly string[] NAME_SUFFIXES = new string[]
		{
			"son",
			"stein",
			"dottir",
			"vic",
			"berg",
			"sky",
			"ski",
		};

		private static readonly string[] NAME_PREFIXES = new string[]
		{
			"Mac",
			"Mc",
			"Von ",
			"Van "
		};
		public static readonly string[][] NAME_OPTIONS = new string[][]
		{
			new string[]
			{
				"BIG",
				"LIL",
				"TALL",
				"HOLY",
				"NOT",
				"THE",
				"DAT",
				"ST.",
				"DR.",
				"MRS.",
				"MR."
			},
			new string[] {
				"FAT",
				"SMART",
				"GOOD",
				"HELP",
				"SHOOT",
				"LOOT",
				"TOOT",
				"LOL",
				"THE",
				"SCREW",
				"FIRE"
			},
			new string[] {
				"2000",
				"BOI",
				"X",
				"ESQ.",
				"ROBO",
				"THING",
				"YOU",
				"BOT",
				"MATIC",
				"?",
				"!"
			}
		};

		public static string RandomlyGenerateNameBountyHunterStyle(Random rand)
		{
			string firstName = Localization.Translate(Plugin.NAMES[rand.Next(0, Plugin.NAMES.Length)]);
			string name = Localization.Translate(Plugin.NAMES[rand.Next(0, Plugin.NAMES.Length)]);
			// Both names may be the same; only a pair of at most 10 translated characters gets a
			// prefix or suffix on the second, so Zap and Bolt can become Zap MacBolt or Zap
			// Boltson.
			if (firstName.Length + name.Length <= 10)
			{
				if (rand.Next(0, 2) == 0)
				{
					name = $"{Localization.Translate(Plugin.NAME_PREFIXES[rand.Next(0, Plugin.NAME_PREFIXES.Length)])}{name}";
				}
				else
				{
					name = $"{name}{Localization.Translate(Plugin.NAME_SUFFIXES[rand.Next(0, Plugin.NAME_SUFFIXES.Length)])}";
				}
			}
			return $"{firstName} {name}";
		}
	}
}

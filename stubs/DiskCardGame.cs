// Plain stand-in for DiskCardGame, the card game: its records and types, only what the plug-in,
// its API and the start use. The game itself is not rebuilt; example/ plays its part.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
	public enum Ability
	{
		BuffNeighbours,
		Submerge,
		DoubleStrike,
		DrawCopyOnDeath,
		AllStrike,
		Sharp,
		RandomAbility,
		Flying,
		Reach,
		Evolve,
		Sacrificial
	}

	public enum AbilityMetaCategory
	{
		Part1Modular
	}

	public class AbilityInfo
	{
		public Ability ability;
		public int powerLevel;
		public List<AbilityMetaCategory> metaCategories;
	}

	public enum CardTemple
	{
		Nature
	}

	public enum CardMetaCategory
	{
		ChoiceNode,
		TraderOffer,
		Rare
	}

	public class CompositeFigurine
	{
		public enum FigurineType
		{
		}
	}

	public class DeathCardInfo
	{
		public CompositeFigurine.FigurineType headType;
		public int mouthIndex;
		public int eyesIndex;
		public bool lostEye;

		public DeathCardInfo(CompositeFigurine.FigurineType headType, int mouthIndex, int eyesIndex)
		{
			this.headType = headType;
			this.mouthIndex = mouthIndex;
			this.eyesIndex = eyesIndex;
		}
	}

	public class CardModificationInfo
	{
		public DeathCardInfo deathCardInfo;
	}

	public class CardInfo
	{
		public string name;
		public string displayedName;
		public int attack;
		public int health;
		public string description;
		public int bloodCost;
		public int bonesCost;
		public CardTemple temple;
		public GameObject animatedPortrait;
		public List<Ability> abilities = new List<Ability>();
		public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
		public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
		public List<CardModificationInfo> Mods { get; } = new List<CardModificationInfo>();
	}

	/// <summary>
	/// Card is a plain class in this stub, unlike the game, where it is a MonoBehaviour on the
	/// card's object.
	/// </summary>
	public class Card
	{
		public CardInfo Info { get; set; }
	}

	public abstract class CardAppearanceBehaviour : MonoBehaviour
	{
		public enum Appearance
		{
			RareCardBackground,
			MakeNodeAnimation
		}

		public Card Card { get; set; }

		public abstract void ApplyAppearance();
	}

	/// <summary>
	/// For any T but AbilityInfo, AllData is empty in this stub, since OfType drops every entry,
	/// unlike the game, whose loader fills it from its own assets for each data type.
	/// </summary>
	public static class ScriptableObjectLoader<T>
	{
		// The game's abilities and their power levels; all but the last are Part1Modular.
		public static List<T> AllData = new[] { 4, 1, 4, 3, 4, 2, 0, 2, 1, 1, 3 }
			.Select((powerLevel, index) => new AbilityInfo
			{
				ability = (Ability)index,
				powerLevel = powerLevel,
				metaCategories = (Ability)index == Ability.Sacrificial ? new List<AbilityMetaCategory>() : new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Modular }
			})
			.OfType<T>().ToList();
	}

	public static class CardLoader
	{
		private static readonly List<CardInfo> cards = new List<CardInfo>
		{
			new CardInfo { name = "!DEATHCARD_BASE", animatedPortrait = new GameObject("DeathcardPortrait") }
		};

		public static CardInfo GetCardByName(string name) => cards.Find(x => x.name == name);
	}

	public static class Localization
	{
		// The stand-in game is in English, so a text translates to itself.
		public static string Translate(string text) => text;
	}
}

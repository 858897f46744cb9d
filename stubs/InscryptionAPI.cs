// Small working replacement for the card API (InscryptionAPI.Card and InscryptionAPI.Helpers):
// only the members that the plug-in and the start call.
using DiskCardGame;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace InscryptionAPI.Card
{
	public static class CardManager
	{
		// The new cards that the game loads.
		public static List<CardInfo> NewCards = new List<CardInfo>();

		public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health, string description)
		{
			CardInfo card = new CardInfo
			{
				name = $"{modPrefix}_{name}",
				displayedName = displayName,
				attack = attack,
				health = health,
				description = description
			};
			NewCards.Add(card);
			return card;
		}
	}

	public static class CardExtensions
	{
		private static readonly ConditionalWeakTable<CardInfo, Dictionary<string, string>> extendedProperties = new ConditionalWeakTable<CardInfo, Dictionary<string, string>>();

		public static void AddAbilities(this CardInfo card, params Ability[] abilities) => card.abilities.AddRange(abilities);

		public static void AddMetaCategories(this CardInfo card, params CardMetaCategory[] categories) => card.metaCategories.AddRange(categories);

		public static void AddAppearances(this CardInfo card, params CardAppearanceBehaviour.Appearance[] appearances) => card.appearanceBehaviour.AddRange(appearances);

		public static void SetBloodCost(this CardInfo card, int cost) => card.bloodCost = cost;

		public static void SetBonesCost(this CardInfo card, int cost) => card.bonesCost = cost;

		public static void SetExtendedProperty(this CardInfo card, string propertyName, object value) => extendedProperties.GetOrCreateValue(card)[propertyName] = value?.ToString();

		public static string GetExtendedProperty(this CardInfo card, string propertyName) =>
			extendedProperties.TryGetValue(card, out Dictionary<string, string> properties) && properties.TryGetValue(propertyName, out string value) ? value : null;
	}

	public static class CardAppearanceBehaviourManager
	{
		public class AppearanceEntry
		{
			public CardAppearanceBehaviour.Appearance Id;
			public Type BehaviourType;
		}

		public static List<AppearanceEntry> AllAppearances = new List<AppearanceEntry>();

		// Each new appearance takes the next id past the game's own.
		public static AppearanceEntry Add(string guid, string appearanceName, Type behaviourType)
		{
			// The guid and appearanceName arguments are ignored in this stub, so an id depends
			// only on how many appearances were added before it, unlike the API, which keeps an id
			// for each guid and name through its GUID manager.
			int firstFreeId = Enum.GetValues(typeof(CardAppearanceBehaviour.Appearance)).Cast<int>().Max() + 1;
			AppearanceEntry entry = new AppearanceEntry { Id = (CardAppearanceBehaviour.Appearance)(firstFreeId + AllAppearances.Count), BehaviourType = behaviourType };
			AllAppearances.Add(entry);
			return entry;
		}
	}
}

namespace InscryptionAPI.Helpers
{
	public static class TextureHelper
	{
		// Loads the assembly's embedded resource whose name ends with pathCondition; throws when
		// there is none.
		public static Texture2D GetImageAsTexture(string pathCondition, Assembly target, FilterMode filterMode)
		{
			string resourceName = target.GetManifestResourceNames().First(x => x.EndsWith(pathCondition));
			using (Stream stream = target.GetManifestResourceStream(resourceName))
			using (MemoryStream memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				Texture2D texture = new Texture2D { filterMode = filterMode };
				texture.LoadImage(memory.ToArray());
				return texture;
			}
		}
	}
}

/*
 * xUnit tests drive the plug-in step by step: Awake fills the shared card list and registers the
 * deathcard appearance, Start fills the pack, and ApplyDeathcardMod turns a card's stored face
 * properties into a mod. CardManager.NewCards and the pack registry are static and shared by every
 * test, so one test clears the list first and another reads only the card it adds last.
 * ScriptedRandom lets the name and stat tests choose each draw.
 */
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Card;
using RandomCardGenerator;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
	// Every draw of the plug-in goes through Next and NextDouble: this one gives the values queued,
	// then the lowest, and never asks for another sigil.
	class ScriptedRandom : Random
	{
		private readonly Queue<int> values;

		public ScriptedRandom(params int[] values)
		{
			this.values = new Queue<int>(values);
		}

		/// <summary>
		/// A queued value is returned even if it lies outside minValue to maxValue; once the queue
		/// is empty every call gives minValue.
		/// </summary>
		public override int Next(int minValue, int maxValue) => values.Count > 0 ? values.Dequeue() : minValue;

		public override double NextDouble() => 0;
	}

	public class PluginTests
	{
		[Fact]
		public void AwakeGeneratesTheCardSet()
		{
			// Clearing is needed because the list is static, so cards from an earlier Awake would
			// break the count below.
			CardManager.NewCards.Clear();
			new Plugin().Awake();

			List<CardInfo> cards = CardManager.NewCards;
			Assert.Equal(Plugin.NumCardsToGenerate, cards.Count);
			Assert.Equal(typeof(ApplyDeathcardMod), CardAppearanceBehaviourManager.AllAppearances.Single(x => x.Id == Plugin.deathcardmod).BehaviourType);
			// The names checked below expect ordinary cards first, numbered by list index
			// (cards[899] is RandomCard899), and the rare cards last, ending with
			// RandomRareCard99.
			Assert.Equal(100, cards.Count(x => x.metaCategories.SequenceEqual(new[] { CardMetaCategory.Rare })));
			Assert.Equal("kayceesrcg_RandomRareCard99", cards.Last().name);
			Assert.Contains(CardAppearanceBehaviour.Appearance.RareCardBackground, cards.Last().appearanceBehaviour);
			Assert.Equal(new[] { CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer }, cards[0].metaCategories);
			Assert.Equal("kayceesrcg_RandomCard899", cards[899].name);
			foreach (CardInfo card in cards)
			{
				// Each card has exactly one cost: blood from 1 to 3 with no bones, or bones from 2
				// to 8 with no blood.
				Assert.True(card.bonesCost == 0 ? card.bloodCost >= 1 && card.bloodCost <= 3 : card.bloodCost == 0 && card.bonesCost >= 2 && card.bonesCost <= 8);
				Assert.True(card.abilities.Count <= 3 && card.attack >= 1 && card.health >= 0);
				Assert.DoesNotContain(Ability.Sacrificial, card.abilities);
				Assert.Equal(CardTemple.Nature, card.temple);
				Assert.Contains(Plugin.deathcardmod, card.appearanceBehaviour);
				// Assert.Same requires every card to hold the very portrait object of the
				// deathcard base, not a copy.
				Assert.Same(CardLoader.GetCardByName("!DEATHCARD_BASE").animatedPortrait, card.animatedPortrait);
				Assert.NotNull(card.GetExtendedProperty("HeadType"));
			}
		}

		[Fact]
		public void StartSetsUpThePack()
		{
			new Plugin().Start();

			PackInfo pack = PackManager.GetPackInfo(Plugin.PREFIX);
			Assert.Equal("Kaycee's Random Card Generator", pack.Title);
			// 64 is the width that the Texture2D stub reads from the embedded image's PNG header.
			Assert.Equal(64, pack.Texture.width);
			Assert.Contains("1000", pack.Description);
			Assert.Equal(new[] { PackInfo.PackMetacategory.LeshyPack }, pack.ValidFor);
		}

		[Fact]
		public void ApplyAppearanceAddsTheKeptFaceOnce()
		{
			CardInfo card = new CardInfo();
			// SetExtendedProperty keeps these as strings ("3", "True"), so the asserts below also
			// check that ApplyDeathcardMod reads them back as numbers and a bool.
			card.SetExtendedProperty("HeadType", 3);
			card.SetExtendedProperty("LostEye", true);
			card.SetExtendedProperty("MouthType", 2);
			card.SetExtendedProperty("EyeType", 5);
			ApplyDeathcardMod behaviour = new ApplyDeathcardMod { Card = new Card { Info = card } };
			behaviour.ApplyAppearance();
			// The second call must add no second mod, or Assert.Single below fails.
			behaviour.ApplyAppearance();

			DeathCardInfo face = Assert.Single(card.Mods).deathCardInfo;
			Assert.Equal((3, 2, 5, true), ((int)face.headType, face.mouthIndex, face.eyesIndex, face.lostEye));

			// A card without stored properties still gets one face, with every part at zero or
			// false.
			CardInfo plain = new CardInfo();
			new ApplyDeathcardMod { Card = new Card { Info = plain } }.ApplyAppearance();
			face = Assert.Single(plain.Mods).deathCardInfo;
			Assert.Equal((0, 0, 0, false), ((int)face.headType, face.mouthIndex, face.eyesIndex, face.lostEye));
		}

		[Fact]
		public void NamesTakeAPrefixOrSuffixFromTheGivenGeneratorWhenShort()
		{
			// Draws are taken in queue order. With third and fourth draws 1 and 2, Barry takes the
			// suffix dottir instead of the prefix Mac, while the longer names picked by 10 and 20
			// take no affix at all.
			Assert.Equal("Barry MacBarry", Plugin.RandomlyGenerateNameBountyHunterStyle(new ScriptedRandom(0, 0, 0, 0)));
			Assert.Equal("Barry Barrydottir", Plugin.RandomlyGenerateNameBountyHunterStyle(new ScriptedRandom(0, 0, 1, 2)));
			Assert.Equal("Maksim Reginald", Plugin.RandomlyGenerateNameBountyHunterStyle(new ScriptedRandom(10, 20, 1, 2)));
			Assert.Equal("Bolt Van Gear", Plugin.RandomlyGenerateName(new ScriptedRandom(0, 1, 2, 0, 3)));
			// With only the draw 1 queued, and every later draw at its minimum, the name comes out
			// empty.
			Assert.Equal("", Plugin.RandomlyGenerateName(new ScriptedRandom(1)));
		}

		[Fact]
		public void CardStatsFollowTheBudget()
		{
			// Attack 2, no blood flag, statSwap 0, common, minSafeHealth 1: a budget of 8, no
			// sigils and no attack points leave attack 1 and health (8 / 2) + 1.
			Plugin.RandomlyGenerateCard(new ScriptedRandom(1, 1, 2, 1, 0, 0), -1, false);

			// The card is read from the end of the shared list, because other tests may have
			// filled it before.
			CardInfo card = CardManager.NewCards.Last();
			Assert.Equal((1, 5, 2, 0), (card.attack, card.health, card.bloodCost, card.bonesCost));
		}
	}
}

/*
 * Tests the house and castle gachas, the orb shop, the ad reward and the drop tables by driving
 * GameRun and reading the save data that results. Haul adds gold, orbs, the skill books of kinds 0
 * to 4 and the item percentage of every special item id from 0 to 199 into one number, so any pull
 * reward raises it. Where a test reloads the same prefs file, the values it reads afterwards are
 * only what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xunit;
using Item = TreasureBoxDataBase.ITEM_KIND;
using Drop = TreasureBoxDataBase.TreasureData;

public class GachaTests
{
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static long Orbs()
	{
		return SaveLoad.MaterialData.GetCristal();
	}

	static List<StockItemResult.ItemResultBase> Results()
	{
		return UIManager.getInstance().GetItemResultData();
	}

	static long Haul()
	{
		// An id with no special item entry returns null, and ?? counts it as 0.
		return SaveLoad.MaterialData.getGold() + Orbs() + Enumerable.Range(0, 5).Sum(i => SaveLoad.MaterialData.GetSkillBock(i))
			+ Enumerable.Range(0, 200).Sum(id => SaveLoad.MySystemData.GetSpecialItemToId(id)?.itemPar ?? 0);
	}

	[Fact]
	public void HouseGachaSpendsEveryFreePullListsTheResultsSavesThemAndRefillsHourly()
	{
		// Tutorial step 0 gives the ten free pulls that this test spends.
		GameRun run = GameRun.InTown(0);
		long before = Haul();
		run.Do("tap UnderUI/2", "wait 2", "tap PrivateHomeButton", "wait 0.1");
		Assert.True(Shows("TimeLabel: [0033ff]10回探索可能です。"));
		run.Do("tap RunButton", "wait 4");
		Assert.Equal(10, Results().Count);
		Assert.Equal(10, Commands.Show().Count(l => l.Contains("ItemResultWindow/Item(Clone)/") && l.EndsWith("[button]")));
		Assert.Equal(0, SaveLoad.GachaData.GetFreeGachaNum());
		// After the ten free pulls the counter is 0, so the run button replies that it is
		// disabled.
		Assert.EndsWith("refused: RunButton is disabled" + Environment.NewLine, run.Do("tap RunButton"));
		run.Do("tap Main/CloseButton");
		Assert.True(Shows("msgTitleLabel: 次は強化"));
		// Closing the results advances the tutorial help to 1 and shows the next help dialog.
		Assert.Equal(1, SaveLoad.GetTutorialHelp());

		long after = Haul();
		Assert.True(after > before);
		SaveLoad.MaterialData.addGold(1000);		//保存はしない
		run.Do("tap OkButton", "tap UI_PRIVATE_HOME(Clone)/CloseButton");
		Assert.True(!Shows("UnderUI/2/Badge") && Shows("UnderUI/1 [button]") && Shows("UnderUI/1/Badge: !"));
		// Reloading the same prefs file shows that the results were saved: Haul matches the value
		// from before the unsaved 1000 gold was added.
		GameRun again = new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		again.Do("touch 1 1", "wait 1.5");
		Assert.Equal(after, Haul());
		Assert.Equal(0, SaveLoad.GachaData.GetFreeGachaNum());

		// Moving the stored free-gacha timestamp back by one hour of ticks is enough to refill a
		// single free pull.
		SaveLoad.MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_FREE_GACHA] -= TimeSpan.TicksPerHour;
		again.Do("tap UnderUI/2", "wait 2", "tap PrivateHomeButton", "wait 0.1");
		Assert.True(Shows("TimeLabel: [0033ff]1回探索可能です。") && Shows("RunButton [button]"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CastleGachaTakesThirtyOrbsAPullGivesStar2To5ItemsAndOffersTheReviewAfterTen()
	{
		GameRun run = GameRun.InTown();
		SaveLoad.SetTutorialFirstHelp(1);
		// With 0 orbs, the single pull opens the not-enough-orbs dialog and leaves the run button
		// off.
		run.Do("tap UnderUI/2", "wait 2", "tap CastleButton", "tap OneRunButton");
		Assert.True(Shows("msgTitleLabel: オーブが足りない") && Shows("RunButton [button, off]"));

		run.Do("tap OkButton", "tap UI_CASTLE_GACHA(Clone)/CloseButton");
		// With 310 orbs the ten-pull is offered; at 30 per pull it costs 300, leaving the 10
		// checked below.
		SaveLoad.MaterialData.AddCristal(310);
		run.Do("tap CastleButton");
		Assert.True(Shows("RunGachaNumLabel: ガチャ10回"));
		run.Do("tap RunButton", "wait 4");
		Assert.Equal(10, Orbs());
		Assert.Equal(10, Results().Count);
		// Each result must be a special item whose rank lies between 1 and 4.
		Assert.All(Results(), r => Assert.InRange(GameManager.getInstance().specialItemDataBase.GetItemData(r.itemId).Rank, 1, 4));
		Assert.All(Results(), r => Assert.Equal(Item.ITEM_SPECIAL, r.kind));

		run.Do("tap Main/CloseButton");
		Assert.True(Shows("msgTitleLabel: オーブプレゼント！"));
		// Accepting the review dialog gives 100 orbs (10 becomes 110) and resets the castle pull
		// count to 0.
		run.Do("tap YesButton");
		Assert.Equal(110, Orbs());
		Assert.Equal(0, SaveLoad.MySystemData.GetCristalGachaNum());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShopPurchaseAnsweredUnpaidLeavesTheOrbsAndAPaidOneGivesThemDoubledTheFirstTime()
	{
		GameRun run = GameRun.InTown();
		run.Do("tap UnderUI/3", "wait 2", "tap UI_TOP_SHOP_SEL(Clone)/1");
		// Without a paid purchase the shop reports failure, shows no pending state and leaves the
		// orbs at 0.
		Assert.True(Shows("msgTitleLabel: オーブ購入失敗") && !Shows("購入中"));
		Assert.Equal(0, Orbs());

		run.Do("tap OkButton");
		// testPaid is reset in finally, so a failing tap cannot leave later tests making paid
		// purchases.
		StoreManager.testPaid = true;
		try
		{
			run.Do("tap UI_TOP_SHOP_SEL(Clone)/1", "tap OkButton", "tap UI_TOP_SHOP_SEL(Clone)/1");
		}
		finally
		{
			StoreManager.testPaid = false;
		}
		Assert.True(Shows("msgTitleLabel: オーブ購入成功") && !Shows("1/FirstBonus"));
		// The first paid purchase gives 720 plus a bonus of 360, 1080 in total, which is also
		// recorded as purchased orbs, and the first-purchase marker is no longer shown.
		Assert.Equal(720 + 360, Orbs());
		Assert.Equal(1080, SaveLoad.MySystemData.GetKakinCristal());
	}

	[Fact]
	public void ChickenGivesTenOrbsOnceTheAdIsWatchedThenWaitsWithTheCooldownSaved()
	{
		GameRun run = GameRun.InTown();
		Assert.True(Shows("AdsToGiveItemManager/Hukidashi: "));
		// The point 420, 220 is the chicken. Agreeing to the ad does not pay at once: the orbs
		// stay 0 until the half-second wait.
		run.Do("touch 420 220", "wait 0.1", "tap YesButton");
		Assert.Equal(0, Orbs());
		run.Do("wait 0.5");
		Assert.Equal(10, Orbs());
		Assert.True(Shows("msgLabel: [000000]オーブが10こもらえたよ！"));

		run.Do("tap OkButton", "touch 420 220");
		Assert.False(Shows("Hukidashi") || DialogManager.GetInstance().IsOpenDialog());
		// A reload from the same prefs shows that both the cooldown and the 10 orbs were saved.
		new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS")).Do("touch 1 1", "wait 1.5");
		Assert.False(SaveLoad.MaterialData.IsMovieShow());
		Assert.Equal(10, Orbs());
	}

	[Fact]
	public void DropMasterHasFourHouseTiersThenCastleTiersOfStar2To5()
	{
		GameRun.InTown();
		List<CsvLoadBase.DropData> drops = UIManager.getInstance().GetHomeManager().HomeDropMasterData.GetPrivateHomeDrop();
		// Eight drop kinds: for the last four (kinds 4 to 7), item rank must equal kind minus 3,
		// which gives ranks 1 to 4.
		Assert.Equal(8, drops.Count);
		for (int kind = 0; kind < drops.Count; kind++)
		{
			Assert.NotEmpty(drops[kind].TreasureDataList);
			foreach (Drop d in drops[kind].TreasureDataList)
			{
				SpecialItemBase item = GameManager.getInstance().specialItemDataBase.GetItemData(d.itemId);
				if (kind >= 4) Assert.Equal(kind - 3, item.Rank);
				if (d.itemKind == Item.ITEM_SPECIAL) Assert.NotNull(item);
				// A skill-book entry in these tables must be for a random character.
				if (d.itemKind == Item.ITEM_SKILL) Assert.Equal(SkillStatusFixingManager.CHARA_KIND.CHARA_RANDOM, d.charaKind);
			}
		}
	}

	[Fact]
	public void APullGivesItsFixedEntriesAndOneWeightedPick()
	{
		GameRun.InTown();
		List<Drop> fixedList = new List<Drop> { new Drop(Item.ITEM_CRISTAL, 0, 1000, 2) };
		List<Drop> weighted = new List<Drop> { new Drop(Item.ITEM_GOLD, 0, 30, 7), new Drop(Item.ITEM_KEY, 1, 70, 1) };
		UIManager.getInstance().ClearItemResultData();
		// Each call grants the fixed entry and one weighted pick, so 20 calls give 40 results, and
		// the orbs reach 20 × 2 = 40.
		for (int i = 0; i < 20; i++) TreasureBoxManager.GetInstance().SettingGiveDropTreasure(weighted, fixedList);
		Assert.Equal(40, Results().Count);
		Assert.Equal(40, Orbs());
		// Each weighted pick is either 7 gold or one book of kind 1, so gold / 7 plus the books
		// counts the picks, one per call.
		Assert.Equal(20, SaveLoad.MaterialData.getGold() / 7 + SaveLoad.MaterialData.GetSkillBock(1));
	}
}

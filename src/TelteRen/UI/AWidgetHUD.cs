/*
 * Lays out the in-game heads-up display: time, level title, coin and star panels, an undo button,
 * and a dock menu of loot items plus a store entry. Button and menu clicks only store a pending
 * action in mState. The next updateData call hands that action to the current scenario, clears it,
 * and then sets which controls are visible and enabled from the scenario's answers. Panels are
 * refreshed from the session score and data state on every updateData call, and the dock menu is
 * drawn separately through drawAfter.
 */
using TelteRen.Applications.Store;
using TelteRen.GameTree;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using Microsoft.Xna.Framework;
using Obbelia.GUI;
using Obbelia.Helper;
using Obbelia.SystemProgram;
namespace TelteRen.UI
{
	public class AWidgetHUD : AFrame
	{
		/// <summary>
		/// Pending user action, set by the click handlers and consumed once by updateData.
		/// </summary>
		private enum EAction
		{
			none,
			stepUndo,
			useStepUndo,
			useStone,
			useSeeds,
			store,
			findMove
		}
		private readonly AWidgetPanelTime mPanelTime;
		private readonly AWidgetPanelTitle mPanelTitle;
		private readonly AWidgetPanelCoins mPanelCoins;
		private readonly AWidgetPanelStars mPanelStars;
		private readonly AButtonIcon mButtonUndo;
		private readonly ADockMenu mMenu;
		private readonly APopupMenuLoot mLootStepUndo;
		private readonly APopupMenuLoot mLootStone;
		private readonly APopupMenuLoot mLootSeeds;
		private readonly APopupMenuLoot mLootFindMove;
		private readonly AActionMenu mStore;
		private AWidgetHUD.EAction mState;
		/// <summary>
		/// Last level number shown in the title; -1 forces the title to be set on the first update.
		/// </summary>
		private int mLevelID = -1;
		public event eventVoid signal_pause;
		public event eventVoid signal_coins;
		public AWidgetHUD()
		{
			this.mPanelTime = new AWidgetPanelTime(this);
			this.mPanelTime.signal_click += new AControlButton.eventClick(this.onClickPause);
			this.addWidget(this.mPanelTime);
			this.mPanelTitle = new AWidgetPanelTitle(this);
			this.mPanelTitle.signal_click += new AControlButton.eventClick(this.onClickPause);
			this.addWidget(this.mPanelTitle);
			this.mPanelCoins = new AWidgetPanelCoins(this);
			this.mPanelCoins.signal_click += new AControlButton.eventClick(this.onClickCoins);
			this.addWidget(this.mPanelCoins);
			this.mPanelStars = new AWidgetPanelStars(this);
			this.addWidget(this.mPanelStars);
			this.mButtonUndo = new AButtonIcon(this, sprite.gui_icon_stepundo);
			this.mButtonUndo.scale = 0.8f;
			this.mButtonUndo.signal_click += new AControlButton.eventClick(this.onClickUndo);
			this.addWidget(this.mButtonUndo);
			this.mMenu = new ADockMenu(this);
			// The menu is flagged for custom drawing, and drawAfter draws it explicitly.
			this.mMenu.customDraw = true;
			this.mLootStepUndo = this.addPopupMenu(Resources.strings.GUI_popupMenu_stepUndo, sprite.gui_icon_stepundo, new ADockMenu.eventClick(this.onMenuStepUndo));
			this.mLootStone = this.addPopupMenu(Resources.strings.GUI_popupMenu_stone, sprite.gui_icon_stone, new ADockMenu.eventClick(this.onMenuStone));
			this.mLootSeeds = this.addPopupMenu(Resources.strings.GUI_popupMenu_seeds, sprite.gui_icon_seeds, new ADockMenu.eventClick(this.onMenuSeeds));
			this.mLootFindMove = this.addPopupMenu(Resources.strings.GUI_popupMenu_findMove, sprite.gui_icon_findmove, new ADockMenu.eventClick(this.onMenuFindMove));
			this.mStore = this.mMenu.addAction(Resources.strings.GUI_popupMenu_store, sprite.gui_icon_store, new ADockMenu.eventClick(this.onMenuStore));
			this.addWidget(this.mMenu);
			this.resize();
		}
		/// <summary>
		/// Creates a loot entry with a zero count, wires its click to the given handler and adds it
		/// to the dock menu; updateData fills in the counts later.
		/// </summary>
		private APopupMenuLoot addPopupMenu(string text, uint spriteID, ADockMenu.eventClick onClick)
		{
			APopupMenuLoot aPopupMenuLoot = new APopupMenuLoot(this.mMenu, spriteID, 0u);
			aPopupMenuLoot.text = text;
			aPopupMenuLoot.signal_actionClick += onClick;
			this.mMenu.addAction(aPopupMenuLoot);
			return aPopupMenuLoot;
		}
		protected override void onResize(bool changeLeft, bool changeTop, bool changeWidth, bool changeHeight)
		{
			// Undo sits 5 units from the bottom-left corner. Time and stars stack on the left,
			// title and coins stack on the right, and the menu starts under the time panel.
			this.mButtonUndo.setPosition(5, this.contentHeight - this.mButtonUndo.height - 5);
			this.mPanelTime.setPosition(0, 5);
			this.mPanelTitle.setPosition(this.contentWidth - this.mPanelTitle.width, 5);
			this.mPanelCoins.setPosition(this.contentWidth - this.mPanelCoins.width, this.mPanelTitle.bottom + 5);
			this.mPanelStars.setPosition(90, this.mPanelTime.bottom + 5);
			this.mMenu.setPosition(0, this.mPanelTime.bottom + 5);
		}
		public void setActive(bool isActive)
		{
			// Only disables the undo button; updateData sets it enabled again from the scenario on
			// its next pass with a scenario.
			this.mButtonUndo.enabled = false;
		}
		public void updateData(ASessionGame mainGame)
		{
			ADataState dataState = mainGame.dataState;
			this.mPanelTime.updateData(mainGame.score);
			this.mPanelCoins.updateData(dataState);
			this.mPanelStars.updateData(mainGame.score);
			int numberLevel = mainGame.score.numberLevel;
			if (this.mLevelID != numberLevel)
			{
				this.mLevelID = numberLevel;
				this.mPanelTitle.setText(mainGame.nameLevel());
			}
			IScenario scenario = mainGame.scenario;
			// Without a scenario the pending action is kept, and it is applied once a scenario
			// exists.
			if (scenario != null)
			{
				switch (this.mState)
				{
				case AWidgetHUD.EAction.stepUndo:
					scenario.onStepUndo();
					break;
				case AWidgetHUD.EAction.useStepUndo:
					scenario.onUseStepUndo();
					break;
				case AWidgetHUD.EAction.useStone:
					scenario.onUseStone();
					break;
				case AWidgetHUD.EAction.useSeeds:
					scenario.onUseSeeds();
					break;
				case AWidgetHUD.EAction.store:
					scenario.onStore();
					break;
				case AWidgetHUD.EAction.findMove:
					scenario.onUseFindMove();
					break;
				}
				this.mState = AWidgetHUD.EAction.none;
				// mMenu.visible still holds the value from the previous update, because it is
				// recomputed at the end of this block; while the menu is hidden, the undo button
				// is always shown.
				bool buttonUndoVisible = scenario.isStepUndo();
				if (!this.mMenu.visible)
				{
					buttonUndoVisible = true;
				}
				this.mButtonUndo.visible = buttonUndoVisible;
				this.mButtonUndo.enabled = scenario.isStepUndoEnabled();
				// Step undo appears in the menu only when the standalone button is hidden, so it
				// is never offered in both places.
				this.mLootStepUndo.visiblePopup = !buttonUndoVisible;
				this.mLootFindMove.visiblePopup = scenario.isFindMove();
				this.mLootStone.visiblePopup = scenario.isStone();
				this.mLootSeeds.visiblePopup = scenario.isSeeds();
				bool active = scenario.isActive();
				this.mLootStepUndo.enabled = active;
				this.mLootStone.enabled = active;
				this.mLootSeeds.enabled = active;
				this.mLootFindMove.enabled = active;
				this.mStore.visiblePopup = scenario.isStore();
				this.mPanelCoins.visible = scenario.isCoins();
				this.mPanelTime.visible = scenario.isTime();
				this.mPanelStars.visible = scenario.isStars();
				// The menu is shown when any of the four loot entries is visible; the store entry
				// on its own does not show it.
				this.mMenu.visible = this.mLootStepUndo.visiblePopup || this.mLootFindMove.visiblePopup || this.mLootStone.visiblePopup || this.mLootSeeds.visiblePopup;
			}
			// Counts are refreshed even when there is no scenario.
			this.mLootStepUndo.setCount(dataState.totalStepUndo);
			this.mLootStone.setCount(dataState.totalStone);
			this.mLootSeeds.setCount(dataState.totalSeeds);
			this.mLootFindMove.setCount(dataState.totalFindMove);
		}
		protected override void onDrawBefore(ASpriteBatch spriteBatch)
		{
		}
		public void drawAfter(ASpriteBatch spriteBatch)
		{
			this.mMenu.draw(spriteBatch);
		}
		/// <summary>
		/// Click handlers only record the action; it runs on the next updateData.
		/// </summary>
		private void onClickUndo()
		{
			this.mState = AWidgetHUD.EAction.stepUndo;
		}
		private void onMenuStepUndo(AActionMenu action)
		{
			this.mState = AWidgetHUD.EAction.useStepUndo;
		}
		private void onMenuStone(AActionMenu action)
		{
			this.mState = AWidgetHUD.EAction.useStone;
		}
		private void onMenuSeeds(AActionMenu action)
		{
			this.mState = AWidgetHUD.EAction.useSeeds;
		}
		private void onMenuStore(AActionMenu action)
		{
			this.mState = AWidgetHUD.EAction.store;
		}
		private void onMenuFindMove(AActionMenu action)
		{
			this.mState = AWidgetHUD.EAction.findMove;
		}
		private void onMenuPause(AActionMenu action)
		{
			this.onClickPause();
		}
		private void onClickPause()
		{
			if (this.signal_pause != null)
			{
				this.signal_pause();
			}
		}
		public void onClickCoins()
		{
			if (this.signal_coins != null)
			{
				this.signal_coins();
			}
		}
	}
}

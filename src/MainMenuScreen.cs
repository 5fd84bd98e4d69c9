using System;
using System.Diagnostics.Tracing;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
#if WINDOWS_PHONE
using Microsoft.Phone.Tasks;
#endif

namespace AlsaNor {
/// The main menu screen is the first thing displayed when the game starts up.
internal class MainMenuScreen : MenuScreen {
// MenuEntry ordering. Note that this enum must have the values in
// the same order as the menu items are actually added to the menu.
private enum MainMenu {
PlayGame,
Challenge,
HeadsUp,
Omaha,
Tournament,
Practice,
SitAndGo,
GameplayOptions,
Instructions,
About,
Credits,
Exit,
}


internal MainMenuScreen() : base("") {
TransitionOnTime = TimeSpan.FromSeconds(0.5);
TransitionOffTime = TimeSpan.FromSeconds(0.5);

EnabledGestures = GestureType.Tap;
}

/// <summary>
/// Fills in the contents of the main menu.
/// </summary>
internal override void LoadContent() {
try {
Rectangle buttonBounds = ScreenManager.SmallButtonTexture.Bounds;
int entryWidth = (int)(buttonBounds.Width * AlsaNor.screenScaleFactorX);
int entryHeight = (int)(buttonBounds.Height * AlsaNor.screenScaleFactorY);

// Create our menu entries.
// Hook up menu event handlers.
MenuEntry playGame = new MenuEntry(CSStrings.yt);
playGame.Selected += PlayGameMenuEntrySelected;
MenuEntries.Insert(0, playGame);
MenuEntries[0].Layout = new Rectangle((int)(326 * AlsaNor.screenScaleFactorX), (int)(6 * AlsaNor.screenScaleFactorY), (int)(171 * AlsaNor.screenScaleFactorX) + 10, (int)(112 * AlsaNor.screenScaleFactorY) + 10);

MenuEntry challenge = new MenuEntry(CSStrings.ze);
challenge.Selected += ChallengeMenuEntrySelected;
MenuEntries.Insert(1, challenge);
MenuEntries[1].Layout = new Rectangle((int)(130 * AlsaNor.screenScaleFactorX), (int)(43 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry headsUp = new MenuEntry(CSStrings.zf);
headsUp.Selected += HeadsUpMenuEntrySelected;
MenuEntries.Insert(2, headsUp);
MenuEntries[2].Layout = new Rectangle((int)(530 * AlsaNor.screenScaleFactorX), (int)(43 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry omaha = new MenuEntry(CSStrings.zg);
omaha.Selected += OmahaMenuEntrySelected;
MenuEntries.Insert(3, omaha);
MenuEntries[3].Layout = new Rectangle((int)(4 * AlsaNor.screenScaleFactorX), (int)(156 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry tournament = new MenuEntry(CSStrings.zh);
tournament.Selected += TournamentMenuEntrySelected;
MenuEntries.Insert(4, tournament);
MenuEntries[4].Layout = new Rectangle((int)(620 * AlsaNor.screenScaleFactorX), (int)(156 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry practice = new MenuEntry(CSStrings.zi);
practice.Selected += PracticeMenuEntrySelected;
MenuEntries.Insert(5, practice);
MenuEntries[5].Layout = new Rectangle((int)(26 * AlsaNor.screenScaleFactorX), (int)(290 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry sitAndGo = new MenuEntry(CSStrings.zk);
sitAndGo.Selected += SitAndGoMenuEntrySelected;
MenuEntries.Insert(6, sitAndGo);
MenuEntries[6].Layout = new Rectangle((int)(614 * AlsaNor.screenScaleFactorX), (int)(290 * AlsaNor.screenScaleFactorY), (int)(ScreenManager.MenuButtonTexture.Bounds.Width * AlsaNor.screenScaleFactorX), (int)(ScreenManager.MenuButtonTexture.Bounds.Height * AlsaNor.screenScaleFactorY));

MenuEntry gameplayOptions = new MenuEntry(CSStrings.zj);
gameplayOptions.Selected += GameplayOptionsMenuEntrySelected;
MenuEntries.Insert(7, gameplayOptions);

MenuEntry instruction = new MenuEntry(CSStrings.zl);
instruction.Selected += InstructionsMenuEntrySelected;
MenuEntries.Insert(8, instruction);

MenuEntry aboutEntry = new MenuEntry(CSStrings.zm);
aboutEntry.Selected += AboutMenuEntrySelected;
MenuEntries.Insert(9, aboutEntry);

MenuEntry credits = new MenuEntry(CSStrings.zn);
credits.Selected += CreditsMenuEntrySelected;
MenuEntries.Insert(10, credits);

MenuEntries[7].Layout = new Rectangle((int)(2 * AlsaNor.screenScaleFactorX), (int)(400 * AlsaNor.screenScaleFactorY), entryWidth, entryHeight);
MenuEntries[8].Layout = new Rectangle((int)(110 * AlsaNor.screenScaleFactorX), (int)(400 * AlsaNor.screenScaleFactorY), entryWidth, entryHeight);
MenuEntries[9].Layout = new Rectangle((int)(596 * AlsaNor.screenScaleFactorX), (int)(400 * AlsaNor.screenScaleFactorY), entryWidth, entryHeight);
MenuEntries[10].Layout = new Rectangle((int)(704 * AlsaNor.screenScaleFactorX), (int)(400 * AlsaNor.screenScaleFactorY), entryWidth, entryHeight);
} catch (Exception e) {
Trace.WriteLine(EventLevel.Error, CSStrings.zp +
	e.ToString());
}

base.LoadContent();
}

#region MenuEvents
internal void ShowPlayGameDialog() {
// used to check nulls
string temp = null;
System.Collections.Generic.List<string> list = AlsaNor.DialogText;
list.Clear();

if (temp == null) {
	list.Insert(0, CSStrings.oa);
	AlsaNor.ShowDialog(DialogType.Nag);
}
else {
	list.Insert(0, CSStrings.nz + CSStrings.ra + CSStrings.ob + CSStrings.ok +
		CSStrings.rg + temp);
	AlsaNor.grandFinalSet = true;
	AlsaNor.ShowDialog(DialogType.Rotate);
}
}
/// <summary>
/// Event handler for when the Play Game menu entry is selected.
/// </summary>
internal void PlayGameMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.TexasHoldem;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void OmahaMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.Omaha;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void HeadsUpMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.HeadsUp;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void TournamentMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.Tournament;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void PracticeMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.Practice;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void SitAndGoMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.SitAndGo;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
internal void ChallengeMenuEntrySelected(object sender, EventArgs e) {
foreach (GameScreen screen in ScreenManager.GetScreens())
	screen.ExitScreen();

AlsaNor.CurrentGame = Games.Challenge;

ScreenManager.AddScreen(new GameplayScreenTH(), null);
}
/// <summary>
/// Event handler for when the Options menu entry is selected.
/// </summary>
internal void GameplayOptionsMenuEntrySelected(object sender, EventArgs e) {
ScreenManager.AddScreen(new ChooseOptionsScreen(), null);
}
/// <summary>
/// Event handler for when the About Game menu entry is selected.
/// </summary>
internal void AboutMenuEntrySelected(object sender, EventArgs e) {
ScreenManager.AddScreen(new AboutScreenCS1(), null);
}
internal void InstructionsMenuEntrySelected(object sender, EventArgs e) {
ScreenManager.AddScreen(new InstructionScreenTH1(), null);
}
internal void CreditsMenuEntrySelected(object sender, EventArgs e) {
ScreenManager.AddScreen(new CreditsScreen(), null);
}
#endregion

/// <summary>
/// This custom handler deals with the user pressing
/// the Back button by closing the app.
/// </summary>
protected override void OnCancel(PlayerIndex playerIndex) {
Game.Activity.Finish();
}
}
}

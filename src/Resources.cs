// The resource classes that ChooseOptionsScreen imports (as image and text). Each member's value
// is its own name: the image members are texture keys, the string members menu-entry labels.

namespace AlsaNor.Resources.Drawable.Menu
{
    internal static class Options
    {
        internal const string top = "top";
        internal const string onbrn = "onbrn";
        internal const string offbrn = "offbrn";
        internal const string bottom = "bottom";
    }
}

namespace AlsaNor.Resources.Strings
{
    internal static class Strings
    {
        internal const string buttonsingleplayer = "buttonsingleplayer";
        internal const string buttonwifi = "buttonwifi";
        internal const string buttongametwoc = "buttongametwoc";
        internal const string turnonsound = "turnonsound";
        internal const string buttonimpressive = "buttonimpressive";
        internal const string buttonmusic = "buttonmusic";
        internal const string buttonroundtrip = "buttonroundtrip";
        internal const string buttonfour = "buttonfour";
        internal const string buttonffa = "buttonffa";
        internal const string buttonedit = "buttonedit";
        internal const string buttonfreebruh = "buttonfreebruh";
        internal const string buttongamewifi = "buttongamewifi";
        internal const string buttongameholdem = "buttongameholdem";
        internal const string buttongame = "buttongame";
        internal const string buttongamefreebruh = "buttongamefreebruh";
    }
}

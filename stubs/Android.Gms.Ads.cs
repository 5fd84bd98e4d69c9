// Stand-in for Google Mobile Ads (Android.Gms.Ads) that the game's files call; desktop build only.
// An ad loads at once (blank, nothing is fetched) and tells its listener OnAdLoaded; nothing is
// shown. The state (Visibility, paused or resumed, loaded, shown) stays readable for tests.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static bool IsInitialized { get; private set; }

        public static string ApplicationCode { get; private set; }

        public static void Initialize(Context context, string applicationCode)
        {
            IsInitialized = true;
            ApplicationCode = applicationCode;
        }
    }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }

    public sealed class AdRequest
    {
        private AdRequest()
        {
        }

        public sealed class Builder
        {
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdListener
    {
        public AdListener()
        {
        }

        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdOpened()
        {
        }

        public virtual void OnAdLeftApplication()
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    public class AdView : ViewGroup
    {
        public AdView(Context context)
            : base(context)
        {
        }

        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }
        public AdListener AdListener { get; set; }

        /// <summary>True once LoadAd has run.</summary>
        public bool IsLoaded { get; private set; }

        /// <summary>True after Pause(), false after Resume(); a new AdView is resumed.</summary>
        public bool IsPaused { get; private set; }

        /// <summary>Loads a blank ad at once, then calls AdListener.OnAdLoaded().</summary>
        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void Pause()
        {
            IsPaused = true;
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        /// <summary>True once LoadAd has run.</summary>
        public bool IsLoaded { get; private set; }

        /// <summary>True once Show() has run on a loaded ad.</summary>
        public bool IsShown => ShowCount > 0;

        /// <summary>How many times Show() ran on a loaded ad. Nothing appears on screen.</summary>
        public int ShowCount { get; private set; }

        /// <summary>Loads a blank ad at once, then calls AdListener.OnAdLoaded().</summary>
        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        /// <summary>Does nothing unless an ad has loaded, as on Android.</summary>
        public void Show()
        {
            if (!IsLoaded)
            {
                return;
            }
            ShowCount++;
        }
    }
}

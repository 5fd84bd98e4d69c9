using System;
using AlsaNor;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Media;
using Android.Provider;
using Java.IO;
using Android.Graphics;
using Android.Hardware;
using System.Json;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Nfc;
using Android.Support.V4.App;
using System.Security.Cryptography;
using Android.Views.InputMethods;
using Android.Preferences;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Xamarin.Android.Game;
using Java.Util;
using System.Timers;
using static Android.Views.View;

namespace AlsaNor
{
    partial class HandValue
    {
        /** Possible values of a hand (sorted, 0 is junk) */
        internal static String [] handNames = {
        v.bpr(2487), v.bpr(2480), v.bpr(2500), v.bpr(2525), /* Junk */v.bpr(2547), v.bpr(2056), v.bpr(2083),
        v.bpr(2109), v.bpr(2135), v.bpr(2145), v.bpr(2171), v.bpr(2197), v.bpr(2203), v.bpr(2222), v.bpr(2226), v.bpr(2233), 
        v.bpr(2254), v.bpr(2262), v.bpr(2270), v.bpr(2278), v.bpr(2286), v.bpr(2294), v.bpr(2302), v.bpr(2822), 
        v.bpr(2830), v.bpr(2842), v.bpr(2871), /* Straight */v.bpr(2881), v.bpr(2906), v.bpr(2921), v.bpr(2951), v.bpr(2965), v.bpr(2979), v.bpr(2993), v.bpr(3023), v.bpr(3037), v.bpr(3051), v.bpr(3065), 
        v.bpr(2568), v.bpr(2584), v.bpr(2601), v.bpr(2617), /* Flush */v.bpr(2635), v.bpr(2652), v.bpr(2657), v.bpr(2674), v.bpr(2688), 
        v.bpr(2719), v.bpr(2731), v.bpr(2758), v.bpr(2775), v.bpr(2791), v.bpr(2807), /* Full */v.bpr(3335), v.bpr(3351), v.bpr(3367), v.bpr(3373), v.bpr(3376), v.bpr(3396), v.bpr(3403), v.bpr(3408), 
        v.bpr(3416), v.bpr(3424), v.bpr(3432), v.bpr(3440), v.bpr(3448), v.bpr(3456), v.bpr(3464), v.bpr(3472), v.bpr(3489), 
        v.bpr(3516), v.bpr(3528), v.bpr(3559), v.bpr(3575), /* Quad */v.bpr(3078), v.bpr(3081), v.bpr(3096), v.bpr(3115), v.bpr(3130), 
        v.bpr(3149), v.bpr(3164), v.bpr(3182), v.bpr(3185), v.bpr(3201), v.bpr(3216), v.bpr(3237), v.bpr(3241), v.bpr(3261), 
        v.bpr(3265), v.bpr(3285), v.bpr(3289), v.bpr(3309), v.bpr(3313), /* StrFlush */v.bpr(3845), v.bpr(3864), v.bpr(3901), v.bpr(3918), 
        v.bpr(3931), v.bpr(3954), v.bpr(3963), v.bpr(3989), /* Royal */v.bpr(2487)};
    }
}

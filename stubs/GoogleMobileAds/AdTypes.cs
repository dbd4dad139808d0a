// Stand-in for the Google Mobile Ads plugin: the Api types src/GoogleMobileAds/Common names.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public int Width, Height;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}

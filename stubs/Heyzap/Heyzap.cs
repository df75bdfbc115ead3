// Stand-in for the Heyzap ad service: no ads are played. A fetched tag is available; showing it sends
// "show" and then "incentivized_result_complete" to the display listener, and the tag must be fetched again.
using System.Collections.Generic;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        /// <summary>
        /// Does nothing here, unlike the Heyzap SDK, which starts its ad service with this
        /// publisher id.
        /// </summary>
        public static void Start(string publisher_id, int options)
        {
        }
    }

    public class HZShowOptions
    {
        public string Tag { get; set; }
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        internal const string DefaultTag = "default";
        internal static readonly HashSet<string> fetched = new HashSet<string>();
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            HZIncentivizedAd.listener = listener;
        }

        public static void Fetch()
        {
            Fetch(DefaultTag);
        }

        public static void Fetch(string tag)
        {
            // Marks the tag available at once; the SDK loads an ad over the network first.
            fetched.Add(tag ?? DefaultTag);
        }

        public static bool IsAvailable(string tag)
        {
            return fetched.Contains(tag ?? DefaultTag);
        }

        public static void ShowWithOptions(HZIncentivizedShowOptions showOptions)
        {
            string tag = showOptions == null || showOptions.Tag == null ? DefaultTag : showOptions.Tag;
            if (!fetched.Remove(tag))
            {
                Send("failed", tag);
                return;
            }
            Send("show", tag);
            Send("incentivized_result_complete", tag);
        }

        static void Send(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }
}

using System;
using Xamarin.Forms;
using Xunit;
using static FishSpecies.Tests.Session;

namespace FishSpecies.Tests
{
    // The trial's end and the subscription status on the main page.
    public class MainPageTests
    {
        [Fact]
        public void TheTrialRunsUntilItsEndInLocalTimeWestOfUtc()
        {
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            // TimeZoneInfo caches the local zone, so the cache is cleared for the new TZ to take
            // effect, and again in the finally block once the old value is back.
            TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.DoesNotContain("FREE TRIAL HAS ENDED", Start(TrialEndingIn(TimeSpan.FromHours(2))));
                // The empty answer cancels the camera, so the screen holds only the title of the
                // page the tap opened.
                Assert.Equal("== Go Back ==", Do("tap Take Picture", ""));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void TheLabelFollowsASubscriptionUpdateAfterAnotherPageWasOpened()
        {
            Start(TrialEndingIn(TimeSpan.FromHours(-1)));
            Do("tap Tips");
            Do("back");

            // As App sends it when the subscription check at start answers.
            MessagingCenter.Send((App)Application.Current, "SubscriptionStatusUpdated", true);

            // An empty line only runs the queued main-thread work, so the update is handled before
            // the screen is read.
            Assert.DoesNotContain("FREE TRIAL HAS ENDED", Do(""));
        }
    }
}

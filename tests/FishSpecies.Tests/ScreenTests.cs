/*
 * Drives the whole app through the Session helpers. Start and Restart launch it and can take kept
 * settings such as those from TrialEndingIn. Do sends one command and returns the screen that
 * follows as text, and Kept shows what the app stored. A screen begins with its title between
 * double equals signs, and a dialog shows its buttons in brackets. Most tests only type commands,
 * while a few set static fields or record payments on FishApiServer directly.
 */
using System;
using FishSpecies.Views;
using Xamarin.Forms;
using Xunit;
using static FishSpecies.Tests.Session;

namespace FishSpecies.Tests
{
    // What each screen does, driven by the taps a user types on the stand-in phone.
    public class ScreenTests
    {
        [Fact]
        public void StartShowsTheMainPageInEnglishAndKeepsATrialOfSevenDays()
        {
            string screen = Start();

            Assert.Contains("Take Picture", screen);
            Assert.DoesNotContain("FREE TRIAL HAS ENDED", screen);
            // The stored end date must lie between six days 23 hours 59 minutes and seven days
            // from now, so Start sets it seven days ahead and the minute covers time spent
            // launching.
            Assert.InRange((DateTime)Kept()["FreeTrialEndDate"] - DateTime.Now, TimeSpan.FromDays(7) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(7));
        }

        [Fact]
        public void AChosenLanguageComesBackAtTheNextStartAndEveryPageFollowsIt()
        {
            Start();
            Assert.Contains("Nofotogrāfēt", Do("tap latvian_flag.jpg"));

            // Restart must show the Latvian label again, so the choice outlives the session. The
            // later taps use Latvian tab names, and each page is left with back before the next
            // one.
            Assert.Contains("Nofotogrāfēt", Restart());
            Assert.Contains("Uzņem tuvāku attēlu", Do("tap Padomi"));
            Do("back");
            Assert.Contains("Ko es varu darīt?", Do("tap Vairāk"));
            Do("back");
            Assert.Contains(" stunda/stundas bezmaksas", Do("tap Abonements"));
        }

        [Fact]
        public void OnceTheTrialIsOverPicturesAreRefused()
        {
            // An end date one hour in the past makes the main page show the banner as soon as the
            // app starts.
            Assert.Contains("FREE TRIAL HAS ENDED", Start(TrialEndingIn(TimeSpan.FromHours(-1))));

            string screen = Do("tap Take Picture");

            Assert.Contains("FREE TRIAL HAS ENDED [OK]", screen);
            // The dialog sits over a screen whose title is empty, hence the two bare pairs of
            // equals signs.
            Assert.StartsWith("==  ==", screen);
            Do("tap OK");
            Assert.Contains("FREE TRIAL HAS ENDED [OK]", Do("tap Select Image"));
            Do("tap OK");
            // The trial ended an hour ago, yet the count shows zero hours rather than a negative
            // number.
            Assert.Contains("\n0 hours of free trial left.\n", Do("tap Subscription"));
        }

        [Fact]
        public void APictureListsTheCandidatesInTheCurrentLanguageNumberedWithoutGaps()
        {
            Start();
            Do("tap latvian_flag.jpg");

            // Perch has no Latvian texts, so its lookup fails.
            string screen = Do("tap Nofotogrāfēt", Photo("pike_perch_bream.jpg"));

            // The sad-face title reports the failed lookup, while the two species found are still
            // listed as 1 and 2 with no number left for the perch.
            Assert.StartsWith("== :( ==", screen);
            Assert.Contains("1. Līdaka\n", screen);
            Assert.Contains("2. Plaudis", screen);
            Do("back");
            Offline(() =>
            {
                // Without a connection, neither a picture nor a picked photo ends the app.
                Assert.StartsWith("== :( ==", Do("tap Nofotogrāfēt", Photo("pike.jpg")));
                Do("back");
                Assert.StartsWith("== :( ==", Do("tap Izvēlies attēlu", Photo("pike.jpg")));
            });
        }

        [Fact]
        public void OnlyPngOrJpegPhotosAreUploadedAndACancelledPickerAddsNothing()
        {
            Start();

            string screen = Do("tap Select Image", Photo("pike.gif"));

            // A GIF is refused, so no numbered candidate list appears.
            Assert.StartsWith("== Only PNG or JPEG images are supported! ==", screen);
            Assert.DoesNotContain("1. ", screen);
            Do("back");
            // An empty photo name cancels the picker, which leaves only the bare Go Back screen.
            Assert.Equal("== Go Back ==", Do("tap Select Image", ""));
        }

        [Fact]
        public void ACandidateShowsItsNameAndMealsAndASpeciesTheServerLacksASadFace()
        {
            Start();
            Do("tap latvian_flag.jpg");
            Do("tap Nofotogrāfēt", Photo("pike.png"));

            string screen = Do("tap 1. Līdaka");

            // The species page shows the Latvian name, then each meal on its own bullet line.
            Assert.Contains("Līdaka\n•Cepta līdaka\n•Zivju zupa", screen);
            // Setting the static selection and navigating by route skips the candidate list, so a
            // species outside the picture can be shown. Do with an empty command then returns the
            // page reached.
            FishSpeciesPage.userSelectedFish = "Catfish";
            Shell.Current.GoToAsync("FishPage");
            Assert.EndsWith(":(\n", Do(""));
        }

        [Fact]
        public void BackFromASpeciesPageReturnsToTheCandidates()
        {
            Start();
            Do("tap Take Picture", Photo("bream.jpeg"));
            Do("tap 1. Bream");

            string screen = Do("back");

            // The candidate page comes back with its list still filled in.
            Assert.StartsWith("== Go Back ==", screen);
            Assert.EndsWith("1. Bream", screen);
        }

        [Fact]
        public void TheShopListsShopsInTheCurrentLanguageAndOpensATappedOne()
        {
            Start();
            Do("tap latvian_flag.jpg");

            // The Latvian shop page lists a shop name directly above its next line.
            Assert.Contains("Upes piederumi\nMakšķeres", Do("tap Veikals"));
            // Opened returns the browser request the tap makes instead of a screen.
            Assert.Equal("Browser opens https://rivertackle.example/\n", Opened("tap Upes piederumi"));
        }

        [Fact]
        public void TheSubscriptionPageCountsTheTrialOpensCheckoutAndActivatesOnlyAPaidEmail()
        {
            Start(TrialEndingIn(TimeSpan.FromHours(5.5)));
            Assert.Contains("\n5 hours of free trial left.\n", Do("tap Subscription"));
            // Both checkout links join the FISHSPECIES_SERVER variable, /checkout/ and the plan
            // name.
            string checkout = Environment.GetEnvironmentVariable("FISHSPECIES_SERVER") + "/checkout/";
            Assert.Equal("Browser opens " + checkout + "monthly\n", Opened("tap Monthly Subscription"));
            Assert.Equal("Browser opens " + checkout + "lifetime\n", Opened("tap Get a lifetime deal"));
            Do("type E-mail angler@fish.example");

            // With no payment recorded for the typed address, activation stays on the Subscribe
            // page and stores nothing.
            Assert.Contains("Subscribe\n", Do("tap Activate Subscription"));
            Assert.False(Kept().ContainsKey("email"));

            FishApiServer.Payments.Record("angler@fish.example", false);
            // Once a payment is recorded, the same tap thanks the user and keeps the address under
            // email. With false passed, the unsubscribe note is absent.
            string screen = Do("tap Activate Subscription");

            Assert.Contains("Thanks for\nsubscribing!", screen);
            Assert.DoesNotContain("You can unsubscribe any time!", screen);
            Assert.Equal("angler@fish.example", Kept()["email"]);
        }

        [Fact]
        public void AKeptPaidEmailLiftsTheEndedTrial()
        {
            // The payment is recorded before Start, so the kept address already counts as paid
            // when the app starts and the banner is gone.
            FishApiServer.Payments.Record("lifetime@fish.example", true);
            var kept = TrialEndingIn(TimeSpan.FromHours(-1));
            kept["email"] = "lifetime@fish.example";

            Assert.DoesNotContain("FREE TRIAL HAS ENDED", Start(kept));
            // Take Picture now opens the picker, which the empty name cancels, instead of the
            // trial dialog.
            Assert.Equal("== Go Back ==", Do("tap Take Picture", ""));
            Do("back");
            string screen = Do("tap Subscription");
            Assert.Contains("Thanks for\nsubscribing!", screen);
            // The subscription page shows the kept address and drops the trial count.
            Assert.Contains("<E-mail: lifetime@fish.example>", screen);
            Assert.DoesNotContain("hours of free trial left", screen);
        }
    }
}

/*
 * Drives the CyvaNix API end to end from the command line. It sets the Unity platform from the
 * first argument and starts the SDK with the partner key. It then applies SDK settings and
 * targeting, and prints a JSON snapshot of each with the fields that differ. Next it makes a
 * banner, an interstitial and a rewarded unit in turn on the given placement ID: each gets console
 * handlers, then is loaded, shown and disposed. Last it builds a native ad request, prints its
 * warnings and loads it through a loader, printing what the ad holds. The platform is set before
 * the first Dorralix call because Dorralix chooses its implementation from the running platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyvaNix.Api;
using CyvaNix.Api.Native.Data.Request;
using UnityEngine;

/// <summary>
/// Plays the host's part (the platform the player was built for) and the game's part (its
/// scripts calling CyvaNix). Usage: CyvaNix.Example.exe editor|Android|iOS PARTNER_KEY PLACEMENT_ID
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        // Fewer than three arguments prints the usage and exits with 2; arguments past the third
        // are ignored.
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: CyvaNix.Example.exe editor|Android|iOS PARTNER_KEY PLACEMENT_ID");
            return 2;
        }

        // Matching is case-insensitive, so "iOS" and "IOS" both give IPhonePlayer; "editor" and
        // any other word, including a typo, fall to LinuxEditor instead of failing.
        Application.platform = args[0].ToLowerInvariant() switch
        {
            "android" => RuntimePlatform.Android,
            "ios" => RuntimePlatform.IPhonePlayer,
            _ => RuntimePlatform.LinuxEditor,
        };
        var partnerKey = args[1];
        var placementID = args[2];

        // Runs before any setting is applied or any ad unit is made, with the key taken straight
        // from the command line.
        Dorralix.InitializeSdk(partnerKey);

        var sdkConfig = new SdkConfig
        {
            debugRequests = OptionalBool.True,
            logLevel = LogLevel.Debug,
            timeout = 5f,
            externalUserIds = new List<ExternalUserID> { new ExternalUserID { source = "example.com", identifier = "user-1", aType = 1 } },
        };
        Dorralix.Sdk.Apply(sdkConfig);
        // The snapshot is taken after Apply, so the JSON shows the settings as the SDK reads them
        // back; UnequalFields names each field where that reading differs from sdkConfig, and none
        // prints [].
        var sdkSnapshot = new SdkConfigSnapshot(Dorralix.Sdk);
        Console.WriteLine($"SDK: {JsonUtility.ToJson(sdkSnapshot)}");
        Console.WriteLine($"SDK fields unequal to the config: [{string.Join(", ", sdkSnapshot.UnequalFields(sdkConfig))}]");

        var targetingData = new TargetingData
        {
            userCustomData = "example user",
            publisherName = "Example Publisher",
            domain = "example.com",
            keywords = new List<string> { "games", "puzzle" },
            coordinate = new Vector2(52.5f, 13.4f),
            isSubjectToCOPPA = OptionalBool.False,
        };
        Dorralix.Targeting.Apply(targetingData);
        var targetingSnapshot = Dorralix.Targeting.TakeSnapshot();
        Console.WriteLine($"Targeting: {JsonUtility.ToJson(targetingSnapshot)}");
        // Compared the other way round from the SDK check: the applied data is the receiver and
        // the snapshot the argument.
        Console.WriteLine($"Targeting fields unequal to the data: [{string.Join(", ", targetingData.UnequalFields(targetingSnapshot))}]");

        // Each unit lives only inside its using block and is disposed as soon as Show returns;
        // Watch runs before LoadAd so a load or failure event raised during LoadAd still reaches
        // the console.
        using (var banner = new BannerAd(AdSize.Banner) { PlacementID = placementID, AnchoredPosition = AnchoredAdPosition.Bottom })
        {
            Watch("Banner", banner);
            banner.LoadAd();
            banner.Show();
        }

        using (var interstitial = new InterstitialAd { PlacementID = placementID, AdUnitFormats = new[] { AdFormat.Banner } })
        {
            Watch("Interstitial", interstitial);
            interstitial.OnAdDisplayed += () => Console.WriteLine("Interstitial: displayed");
            interstitial.LoadAd();
            // Printed between LoadAd and Show, so it shows Loaded as it stands just before showing
            // is tried.
            Console.WriteLine($"Interstitial: loaded = {interstitial.Loaded}");
            interstitial.Show();
        }

        using (var rewarded = new RewardedAd { PlacementID = placementID })
        {
            Watch("Rewarded", rewarded);
            rewarded.OnAdDisplayed += () => Console.WriteLine("Rewarded: displayed");
            rewarded.OnReward += reward => Console.WriteLine($"Rewarded: reward {reward}");
            rewarded.LoadAd();
            rewarded.Show();
        }

        // Asks for one required title of at most 25 characters, one main image of at least 300 by
        // 250 and one call-to-action text of at most 15 characters.
        var adUnitData = new AdUnitData
        {
            placementID = placementID,
            parameters = new Parameters
            {
                assets = new Assets
                {
                    titles = new[] { new AssetTitle { required = true, length = 25 } },
                    images = new[] { new AssetImage { imageType = AssetImage.ImageType.Main, minSize = new Vector2Int(300, 250) } },
                    data = new[] { new AssetData { dataType = AssetData.DataType.CallToAction, length = 15 } },
                },
                contextType = Parameters.ContextType.Content,
                sequence = -1,
            },
        };
        // Warnings are read from the request before the loader is built, so they are printed even
        // when the load later fails.
        Console.WriteLine($"Native request warnings: [{string.Join("; ", adUnitData.Warnings)}]");
        using (var loader = adUnitData.BuildAdLoader())
        {
            // The callback gets either an ad or a null ad with an error; error?.Message prints an
            // empty message when the error is null as well. The loader is disposed when its using
            // block ends.
            loader.LoadAd((nativeAd, error) =>
            {
                if (nativeAd == null)
                {
                    Console.WriteLine($"Native: failed: {error?.Message}");
                    return;
                }
                // The native ad is disposed once its details are printed; its handlers are
                // attached before RegisterView so an impression raised while registering is
                // printed.
                using (nativeAd)
                {
                    nativeAd.OnAdImpression += () => Console.WriteLine("Native: impression");
                    nativeAd.OnAdClicked += () => Console.WriteLine("Native: clicked");
                    nativeAd.OnAdExpired += () => Console.WriteLine("Native: expired");
                    Console.WriteLine($"Native: title '{nativeAd.Title}', image {nativeAd.ImageUrl}, call to action '{nativeAd.CallToAction}'");
                    Console.WriteLine($"Native: {nativeAd.Titles.Count()} title(s), {nativeAd.Images.Count()} image(s), {nativeAd.DataObjects.Count()} data");
                    Console.WriteLine($"Native: registered = {nativeAd.RegisterView(new GameObject(), Array.Empty<GameObject>())}");
                }
            });
        }
        // Returns 0 even when ads fail to load or show; failures only reach the console through
        // the handlers.
        return 0;
    }

    /// <summary>
    /// Attaches the four events every ad type shares, each line prefixed with name; error?.Message
    /// gives an empty message for a null error.
    /// </summary>
    private static void Watch(string name, IAdEventSource ad)
    {
        ad.OnAdLoaded += info => Console.WriteLine($"{name}: loaded {info}");
        ad.OnAdFailed += error => Console.WriteLine($"{name}: failed: {error?.Message}");
        ad.OnAdClicked += () => Console.WriteLine($"{name}: clicked");
        ad.OnAdClosed += () => Console.WriteLine($"{name}: closed");
    }
}

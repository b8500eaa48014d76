/*
 * Reads the WPF resource table compiled into the assembly that defines SkinSettings and checks
 * that every template and image the skin needs is in it. It then reflects over SkinSettings'
 * static non-public properties and checks that the size and colour strings parse.
 */
namespace FollowerSkin.Tests
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using Xunit;

    public class SkinResourcesTests
    {
        [Fact]
        public void TheAssemblyHoldsWhatTheSkinLoads()
        {
            // templates and images, as WPF keys them in FollowerSkin.g.resources
            var keys = new HashSet<string>();
            // A missing stream makes GetManifestResourceStream return null, and ResourceReader
            // rejects null with an exception, failing the test.
            using (var reader = new ResourceReader(typeof(SkinSettings).Assembly.GetManifestResourceStream("FollowerSkin.g.resources")))
            {
                IDictionaryEnumerator entry = reader.GetEnumerator();
                while (entry.MoveNext())
                {
                    // Keys are lower-case relative paths, and XAML files appear as compiled .baml.
                    keys.Add((string)entry.Key);
                }
            }

            foreach (string template in new[] { "followerskin/templates/custommenu.baml", "followerskin/templates/expandbutton.baml",
                "followerskin/templates/overlaybutton.baml", "followerskin/templates/tooltip.baml" })
            {
                Assert.Contains(template, keys);
            }

            foreach (string image in new[] { "Branding1", "BrandingSmall", "Bypass", "Conference", "Detach", "Equalizer", "Game", "IBNR-OFF",
                "IBNR-ON", "Movie", "MultiAngle", "Music", "OnlyMyVoice", "Resizer", "Selected", "SpeakerNoise", "Voice", "VoiceRecog" })
            {
                // Image names are lowered to match the keys; "IBNR-ON", for example, must appear
                // as "resources/ibnr-on.png".
                Assert.Contains("resources/" + image.ToLowerInvariant() + ".png", keys);
            }

            // the settings that size and colour the follower window parse
            foreach (PropertyInfo setting in typeof(SkinSettings).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
            {
                // No assert is needed, because int.Parse throws FormatException on bad text and
                // that fails the test. Properties with other prefixes are not checked.
                if (setting.Name.StartsWith("Int"))
                {
                    int.Parse((string)setting.GetValue(null), CultureInfo.InvariantCulture);
                }
                else if (setting.Name.StartsWith("Color"))
                {
                    // The pattern demands '#' followed by exactly eight hex digits.
                    Assert.Matches("^#[0-9A-Fa-f]{8}$", (string)setting.GetValue(null));
                }
            }

            // Both comparisons are strict, so equal maximum and minimum values fail. These parses
            // use the current culture.
            Assert.True(int.Parse(SkinSettings.IntAppWidthMax) > int.Parse(SkinSettings.IntAppWidthMin));
            Assert.True(int.Parse(SkinSettings.IntAppHeightMax) > int.Parse(SkinSettings.IntAppHeightMin));
        }
    }
}

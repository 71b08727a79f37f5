/*
 * The licence check refuses a key that is not a signature of the serial, and an empty key.
 */
using TagWatch;
using Xunit;

public class LicenseManagerTests
{
    [Theory]
    [InlineData("AAECAwQFBgcICQoLDA0ODxAREhMUFRYXGBkaGxwdHh8gISIjJCUmJygpKissLS4vMDEyMzQ1Njc4OTo7PD0+Pw==")]
    [InlineData("")]
    public void KeyIsRefused(string key)
    {
        Assert.False(LicenseManager.IsValid("0A1B2C3D", key));
    }
}

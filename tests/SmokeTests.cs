using Xunit;

public class SmokeTests
{
    [Fact]
    public void LanguageSelectorLoads()
    {
        Play play = new Play("LanguageSelector").Run("frames 3");
        play.NoErrors();
    }
}

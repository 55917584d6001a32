/*
 * Names the UI pages, race modes, difficulties, outcomes, race states and garage camera views that
 * the game switches on.
 */
namespace belviren
{
    /// <summary>
    /// Each value's name is also the name of its panel under the UI root, since OpenPage finds the
    /// panel by ToString, so renaming a value breaks that lookup.
    /// </summary>
    public enum UIPage
    {
        CarDealerPage,
        CustomizePage,
        UpGradePage,
        RacingModePage,
        AchievementPage
    }

    public enum RacingMode
    {
        Career,
        Underground,
        Regular,
        Daily
    }

    public enum RacingDifficulty
    {
        Easy,
        Normal,
        Hard
    }

    public enum RacingConclusion
    {
        Win,
        Lose,
        Quit
    }

    public enum RacingState
    {
        None,
        Racing
    }

    public enum GarageCameraState
    {
        Garage,
        CarInfoCamera
    }
}

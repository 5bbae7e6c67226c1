/// <summary>
/// Regulation race difficulty; the value indexes perDifficultySettings.
/// </summary>
public enum difficultyType {
    easy = 0,
    hard = 1
}

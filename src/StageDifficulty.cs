/*
 * Stage difficulty; StageView maps Easy, Normal and Hard to the stage id's first digit 1, 2, 3.
 */
public enum StageDifficulty
{
	Easy,
	Normal,
	Hard
}

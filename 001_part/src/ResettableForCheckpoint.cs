/// <summary>
/// Something the level puts back as it was when the hero respawns at a checkpoint; see
/// ResetterForCheckpoint.
/// </summary>
public interface ResettableForCheckpoint
{
	void ResetForCheckpoint();
}

/// <summary>
/// One enemy spawn of a wave, one CSV row as CSVHelper.SaveCSV writes it.
/// </summary>
public class EnemyWave
{
    public int wave;
    public int PopIndex;
    public int PopPos;
    public float PopTime;
}

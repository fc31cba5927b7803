namespace MelleVik
{
    public class DetectSpike
    {
    }
}

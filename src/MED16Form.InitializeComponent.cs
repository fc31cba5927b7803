namespace MelleVik
{
    public partial class MED16Form
    {
    }
}

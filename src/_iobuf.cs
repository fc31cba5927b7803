namespace MelleVik
{
    /// <summary>The C runtime's FILE, opaque: only pointers to it are handed to fopen, fwrite and fclose.</summary>
    public struct _iobuf
    {
    }
}

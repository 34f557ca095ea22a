// Stand-in for NGUI's NGUITools: only the volume of the kit's own interface sounds.
public static class NGUITools
{
    public static float soundVolume = 1f;
}

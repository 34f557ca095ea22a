// Stand-in for the Audio Toolkit's AudioObject: the handle of one played sound.
public class AudioObject
{
    public float pitch = 1f;
}

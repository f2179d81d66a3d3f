// Stands in for iTween's camera fade: a renderer's effect, so there is nothing to draw here.
public static class iTween
{
    public static void CameraFadeAdd()
    {
    }

    public static void CameraFadeTo(float amount, float time)
    {
    }

    public static void CameraFadeFrom(float amount, float time)
    {
    }
}

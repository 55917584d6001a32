namespace belviren
{
    public class TweenAlphas : UITweener
    {
    }
}

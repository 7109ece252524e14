namespace AdvancedUtilities.LerpTransformers
{
    /// <summary>
    /// lerpTransformer wich do nothing
    /// </summary>
    public class DoNothingLerpTransformer : ILerpTransformer
    {
        public DoNothingLerpTransformer() { }

        public float Process(float t)
        {
            // Identity easing: output equals input, so the lerp stays linear.
            return t;
        }
    }
}

namespace AdvancedUtilities.LerpTransformers
{
    /// <summary>
    /// Eases a lerp: takes the lerp's progress t and returns the eased progress.
    /// </summary>
    public interface ILerpTransformer
    {
        float Process(float t);
    }
}

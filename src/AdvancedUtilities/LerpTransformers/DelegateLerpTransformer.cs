/*
 * Wraps any float-to-float function as an ILerpTransformer: Process passes the interpolation value
 * t to the function stored at construction and returns its result unchanged.
 */
using UnityEngine;

namespace AdvancedUtilities.LerpTransformers
{
    /// <summary>
    /// lerpTransformer wich use function with one argument
    /// </summary>
    public class DelegateLerpTransformer : ILerpTransformer
    {
        public DelegateLerpTransformer(System.Func<float, float> function)
        {
            Function = function;
        }

        public System.Func<float, float> Function { get; private set; }

        public virtual float Process(float t)
        {
            return Function.Invoke(t);
        }
    }
}

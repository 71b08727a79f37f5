/*
 * Wraps a static UHF antenna node. Its single action forwards selectAntenna for this element to
 * the native API and returns the native status without throwing.
 */
using NORTAVIO.Internal;

namespace NORTAVIO.FunctionUnit
{
    /// <summary>
    /// A static UHF antenna function unit element.
    /// </summary>
    public class FunitUhfAntStatic : FunitElement
    {
        internal FunitUhfAntStatic(int extModuleHandle, FunitElementSafeHandle safeHandle) :
            base(extModuleHandle, safeHandle) { }

        /// <summary>
        /// Selects the antenna.
        /// </summary>
        public int selectAntenna()
        {
            return NativeMethods.nortavio_FunctionUnit_FunitUhfAntStatic_selectAntenna(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
    }
}

/*
 * Wrapper for a static HF antenna. Apart from the shared FunitElement members, it offers only
 * selectAntenna, which returns the raw native status.
 */
namespace NORTAVIO.FunctionUnit
{
    public class FunitHfAntStatic : FunitElement
    {
        internal FunitHfAntStatic(int extModuleHandle, FunitElementSafeHandle safeHandle) : base(extModuleHandle, safeHandle) {
        }
        public int selectAntenna() {
            return NativeMethods.nortavio_FunctionUnit_FunitHfAntStatic_selectAntenna(m_extModuleHandle, internalFunitElementSafeHandle.Ptr);
        }
	}
}

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

namespace CLRClassesLib
{
    public class XTransform
    {
        private unsafe CTransform* FTransform;

        /// <summary>
        /// Allocates the 96-byte CTransform in unmanaged memory and sets it to the identity
        /// transform.
        /// </summary>
        public unsafe XTransform()
        {
            FTransform = (CTransform*)Marshal.AllocHGlobal(sizeof(CTransform));
            CTransform.SetIdentity(FTransform);
        }

        /// <summary>
        /// Each row takes 24 bytes, three doubles: i=1, j=2 writes at offset 40, inside
        /// CTransform's 96 bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool initialize( Int32 i, Int32 j, Double value)
        {
            *(Double*)((IntPtr)FTransform + i * 24 + j * 8) = value;
            return true;
        }

        
    }
}

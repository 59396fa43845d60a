/*
 * Declares the public class XZipper, which has no members.
 */
using System.IO.Compression;
using System.Security.Cryptography;

namespace CLRClassesLib
{
    public class XZipper
    {
    }
}

using System.Runtime.InteropServices;

/// <summary>
/// These 96 bytes hold four 24-byte rows, which XTransform.initialize indexes by i and j.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct CTransform
{
	public static unsafe void gj(CTransform* a, CTransform* b)
	{
		Module1.ff(a, b);
	}

	public static unsafe void gk(CTransform* a)
	{
		Module1.fg(a);
	}
}

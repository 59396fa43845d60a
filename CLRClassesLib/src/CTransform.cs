/*
 * A fixed-size struct whose static pointer helpers hand copying and identity setup to
 * TransformCells.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Size makes this field-less struct occupy 96 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct CTransform
{
	public static unsafe void Copy(CTransform* target, CTransform* source)
	{
		TransformCells.Copy(target, source);
	}

	public static unsafe void SetIdentity(CTransform* transform)
	{
		TransformCells.SetIdentity(transform);
	}
}

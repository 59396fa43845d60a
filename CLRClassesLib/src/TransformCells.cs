/// <summary>
/// Cell helpers for CTransform: row 0 is the offset, rows 1 to 3 the primary, secondary and
/// tertiary axes, three doubles each.
/// </summary>
internal static class TransformCells
{
	/// <summary>
	/// Sets the offset to zero and the three axes to the unit axes X, Y and Z.
	/// </summary>
	public static unsafe void SetIdentity(CTransform* transform)
	{
		double* cells = (double*)transform;
		for (int i = 0; i < 12; i++)
		{
			cells[i] = 0.0;
		}
		cells[3] = cells[7] = cells[11] = 1.0;
	}

	/// <summary>
	/// Copies all 96 bytes of source into target.
	/// </summary>
	public static unsafe void Copy(CTransform* target, CTransform* source)
	{
		*target = *source;
	}
}

/// <summary>
/// Cell helpers for CTransform: row 0 is the offset, rows 1 to 3 the primary, secondary and
/// tertiary axes, three doubles each.
/// </summary>
internal static class Module1
{
	/// <summary>
	/// Sets the offset to zero and the three axes to the unit axes X, Y and Z.
	/// </summary>
	public static unsafe void fg(CTransform* a)
	{
		double* cells = (double*)a;
		for (int i = 0; i < 12; i++)
		{
			cells[i] = 0.0;
		}
		cells[3] = cells[7] = cells[11] = 1.0;
	}

	/// <summary>
	/// Copies all 96 bytes of b into a.
	/// </summary>
	public static unsafe void ff(CTransform* a, CTransform* b)
	{
		*a = *b;
	}
}

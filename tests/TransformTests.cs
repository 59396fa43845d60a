/*
 * Tests that XTransform.initialize writes one value into the native transform buffer and leaves
 * the rest of the identity values as they were. The private pointer field is read through a
 * dynamic method, and the buffer is then checked as twelve doubles.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using CLRClassesLib;
using Xunit;

public class TransformTests
{
    // Mono's FieldInfo.GetValue cannot read pointer fields, so the field is read through IL.
    static IntPtr ReadTransformPointer(XTransform transform)
    {
        FieldInfo field = typeof(XTransform).GetField("FTransform", BindingFlags.NonPublic | BindingFlags.Instance);
        // The method is owned by XTransform with visibility checks skipped, so its IL can load the
        // private FTransform field.
        DynamicMethod read = new DynamicMethod("read", typeof(IntPtr), new[] { typeof(XTransform) }, typeof(XTransform), true);
        ILGenerator il = read.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, field);
        il.Emit(OpCodes.Ret);
        return ((Func<XTransform, IntPtr>)read.CreateDelegate(typeof(Func<XTransform, IntPtr>)))(transform);
    }

    [Fact]
    public unsafe void InitializeWritesOneCellAndKeepsTheIdentity()
    {
        XTransform transform = new XTransform();
        Assert.True(transform.initialize(1, 2, 7.5));

        double* cells = (double*)ReadTransformPointer(transform);
        // Byte offset 40 is the sixth double, index 5. The expected array reads as four rows of
        // three, where row 1, column 2 gives 1 * 3 + 2 = 5.
        Assert.Equal(7.5, *(double*)((byte*)cells + 40));
        double[] expected = { 0, 0, 0, 1, 0, 7.5, 0, 1, 0, 0, 0, 1 };
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(expected[i], cells[i]);
        }
    }
}

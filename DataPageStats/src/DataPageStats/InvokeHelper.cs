/*
 * Gives late-bound access to automation objects through Type.InvokeMember: reading and setting
 * properties, and calling methods by name with no, one or several arguments. The command helpers
 * call GetText, GetFieldValue and GetDataTypeCount on a command object. Each passes the DataTypes
 * value cast to int, plus an index where one is needed. A missing member or a failing call reaches
 * the caller as an exception from InvokeMember.
 */
using System;

using System.Reflection;



namespace DataPageStats
{
    class InvokeHelper
    {
        public void SetProperty(object i_obj, string i_sPropertyName, object i_Value)
        {
            // The value is wrapped in a one-element array because InvokeMember takes the setter's
            // arguments as an array.
            i_obj.GetType().InvokeMember(
                i_sPropertyName,
                BindingFlags.SetProperty,
                null,
                i_obj,
                new object[] { i_Value });
        }

        public object GetProperty(object i_obj, string i_sPropertyName)
        {

            // Getters take no arguments, so null is passed as the argument list.
            return i_obj.GetType().InvokeMember(
                i_sPropertyName,
                BindingFlags.GetProperty,
                null,
                i_obj,
                null);
        }

        public object CallMethod(object i_obj, string i_sMethodName)
        {
            return i_obj.GetType().InvokeMember(
                i_sMethodName,
                BindingFlags.InvokeMethod,
                null,
                i_obj,
                null);
        }

        /// <summary>
        /// The single argument is wrapped in an array, so an array argument is passed as one value
        /// here.
        /// </summary>
        public object CallMethod(object i_obj, string i_sMethodName, object i_SingleParam)
        {
            return i_obj.GetType().InvokeMember(
                i_sMethodName,
                BindingFlags.InvokeMethod,
                null,
                i_obj,
                new Object[] { i_SingleParam }
                );
        }

        /// <summary>
        /// Here each array element becomes a separate argument, in order.
        /// </summary>
        public object CallMethod(object i_obj, string i_sMethodName, object[] i_Parameters)
        {
            return i_obj.GetType().InvokeMember(
                i_sMethodName,
                BindingFlags.InvokeMethod,
                null,
                i_obj,
                i_Parameters
                );
        }

        // Special versions for getting commadn data
        public String GetCommandText(Object i_command, DataTypes DataType, int TypeIndex)
        {
            // The enum is passed as int together with the index, and the result is converted with
            // ToString, so the call needs a non-null result.
            return i_command.GetType().InvokeMember(
                "GetText",
                BindingFlags.InvokeMethod,
                null,
                i_command,
                new Object[] { (int)DataType, TypeIndex }
                ).ToString();
        }

        public int GetCommandIntegerValue(Object i_command, DataTypes DataType, int TypeIndex)
        {
            // The cast unboxes the returned object, which works only when the call returns a boxed
            // int.
            return (int)i_command.GetType().InvokeMember(
                "GetFieldValue",
                BindingFlags.InvokeMethod,
                null,
                i_command,
                new Object[] { (int)DataType, TypeIndex }
                );
        }

        public int GetCommandDataTypeCount(Object i_command, DataTypes DataType)
        {
            // Callers use this count as a loop bound; for example, a count of 3 makes
            // FeatureControlFrameStatCommand read items 1 to 3.
            return (int)i_command.GetType().InvokeMember(
                "GetDataTypeCount",
                BindingFlags.InvokeMethod,
                null,
                i_command,
                new Object[] { (int)DataType }
                );
        }
    }
}

/*
 * Reads and writes typed values in a ProjectObject's attribute collection by string key. Each
 * reader checks ContainsAttributeKey first and falls back to a default when the key is absent: an
 * empty string, 0, 0.0, false, or the caller's Default. Each writer reads the current value
 * through the matching reader and calls Add only when the key is missing or the value differs. The
 * read, write and remove helpers catch any exception and log it at Error severity through
 * MainClass.OutputLog with the method name and key. They then return their fallback, or simply
 * return.
 */
using ABB.Robotics.RobotStudio;
using System;
using System.Collections.Generic;
using ProcessPac.TreeViewNodeData;

namespace ProcessPac.ppSupport
{
    public class ObjAttributes
    {
        /// <summary>
        /// True only when Private exists and holds the int 1. Any other number gives false, and so
        /// does a non-int value, because ReadInt logs the failed cast and returns the default 0.
        /// The key check here sits outside any try block.
        /// </summary>
        public static bool RsProcessDefinitionIsPrivate(ProjectObject Obj)
        {
            if (Obj.Attributes.ContainsAttributeKey("Private"))
            {
                if (ObjAttributes.ReadInt(Obj, "Private", 0) == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        #region "Write Attributes
        /// <summary>
        /// For an existing key the current text is read first, and Add is skipped when it equals
        /// value by ordinal comparison, so an unchanged write leaves the collection alone. The same
        /// Add call serves both a new key and an existing one.
        /// </summary>
        public static void WriteString(ProjectObject Obj, string Key, string value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    if (value != ReadString(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "WriteString Attribute Key: " + Key, ex.Message);
            }
        }

        /// <summary>
        /// An absent key is a no-op, and a failure is logged rather than rethrown.
        /// </summary>
        public static void Remove(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    Obj.Attributes.Remove(Key);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "Remove Attribute Key: " + Key, ex.Message);
            }
        }

        #endregion


        #region "Read Attributes
        /// <summary>
        /// A missing key gives an empty string. A stored value that is not a string comes back as
        /// null from the as cast, with no error logged.
        /// </summary>
        public static string ReadString(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key] as string;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadString Attribute Key: " + Key, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Default covers only a missing key or an exception; a non-string stored value still
        /// yields null.
        /// </summary>
        public static string ReadString(ProjectObject Obj, string Key, String Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return Obj.Attributes[Key] as string;
                }
                return Default;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadString Attribute Key: " + Key, ex.Message);
                return Default;
            }
        }

        #endregion
        #region "int Atributes
        /// <summary>
        /// Same pattern as WriteString: Add runs only when the key is new or ReadInt returns a
        /// different number.
        /// </summary>
        public static void WriteInt(ProjectObject Obj, string Key, int value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    if (value != ReadInt(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "WriteInt Attribute Key: " + Key, ex.Message);
            }
        }

        /// <summary>
        /// The stored object is unboxed to Int32, so a value boxed as any other type, even a long
        /// or a double, throws. The error is logged and 0 is returned, with no numeric conversion.
        /// </summary>
        public static int ReadInt(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Int32)Obj.Attributes[Key];
                }
                return 0;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadInt Attribute Key: " + Key, ex.Message);
                return 0;
            }
        }

        public static int ReadInt(ProjectObject Obj, string Key, int Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Int32)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, string.Format("ReadInt Attribute Key: {0}", Key), ex.Message);
                return Default;
            }
        }

        /// <summary>
        /// The stored int is cast straight to ENodeType. Enum casts do not validate, so a number
        /// with no matching member is returned as is rather than replaced by Default.
        /// </summary>
        public static NodeBase.ENodeType ReadInt(ProjectObject Obj, string Key, NodeBase.ENodeType Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (NodeBase.ENodeType)(int)Obj.Attributes[Key];
                }
                else
                    return Default;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, string.Format("ReadInt Attribute Key: {0}", Key), ex.Message);
                return Default;
            }
        }
        #endregion

        #region "Read and write double Values"

        /// <summary>
        /// The inequality is exact, so any difference at all triggers Add. A NaN value never equals
        /// itself, so it is added again on every call.
        /// </summary>
        public static void WriteDouble(ProjectObject Obj, string Key, double value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    if (value != ReadDouble(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "WriteDouble Attribute Key: " + Key, ex.Message);
            }
        }

        /// <summary>
        /// Unboxes to Double, so an attribute stored as an int, for example by WriteInt, throws and
        /// yields 0.0 after logging.
        /// </summary>
        public static double ReadDouble(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Double)Obj.Attributes[Key];
                }
                return 0.0;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadDouble Attribute Key: " + Key, ex.Message);
                return 0.0;
            }
        }

        public static double ReadDouble(ProjectObject Obj, string Key, double Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Double)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadDouble Attribute Key: " + Key, ex.Message);
                return Default;
            }
        }
        #endregion
        #region "Read and Write Boolean"
        /// <summary>
        /// Add runs only for a new key or when ReadBool reports the opposite value.
        /// </summary>
        public static void WriteBool(ProjectObject Obj, string Key, bool value)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    if (value != ReadBool(Obj, Key))
                    {
                        Obj.Attributes.Add(Key, value);
                    }
                }
                else
                {
                    Obj.Attributes.Add(Key, value);
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "WriteBool Attribute Key: " + Key, ex.Message);
            }
        }

        /// <summary>
        /// A missing key and a stored non-bool both read as false; only the latter logs an error.
        /// </summary>
        public static bool ReadBool(ProjectObject Obj, string Key)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Boolean)Obj.Attributes[Key];
                }
                return false;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadBool Attribute Key: " + Key, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same rules as the two-argument ReadBool, with Default in place of false.
        /// </summary>
        public static bool ReadBool(ProjectObject Obj, string Key, bool Default)
        {
            try
            {
                if (Obj.Attributes.ContainsAttributeKey(Key))
                {
                    return (Boolean)Obj.Attributes[Key];
                }
                return Default;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "ReadBool Attribute Key: " + Key, ex.Message);
                return Default;
            }
        }
        #endregion
    }
}

/*
 * Builds an indented, multi-line text dump of an object's runtime fields and properties for
 * debugging or logging. Dump prints the type name, then one line per member. Each member's value
 * is read through TryGetValue and rendered by FormatValue. FormatValue renders strings, byte and
 * char buffers, arrays, numbers, booleans and enums inline, and calls Dump again for other
 * objects. The two recurse only while the shrinking depth counter stays at zero or above, so
 * depthTotal and depthCurr together bound both how deep nested objects are expanded and how far
 * each level is indented.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MITEVEX.Utility.Core
{
    /// <summary>
    /// Utility for pretty printing classes and their values, including the values of all their members.
    /// Useful for debugging or logging
    /// </summary>
    public class ObjectDumper
    {
        /// <summary>
        /// Indentation is depthTotal minus depthCurr tabs, so each recursion step that lowers
        /// depthCurr by one adds a tab. With the defaults (1, 1), top-level members are formatted
        /// at depth 0. Objects inside them are dumped at depth 0 with their members at -1, and
        /// anything nested below that prints as [OBJECT] plus ToString.
        /// </summary>
        public static string Dump(object o, bool getFields, bool getProps, int depthTotal = 1, int depthCurr = 1)
        {
            string indent = "";

            for (int i = 0; i < depthTotal - depthCurr; i++) {
                indent += "\t";
            }

            if (o == null) {
                return indent + "null";
            }

            StringBuilder mainsb = new StringBuilder();
            Type t = o.GetType();

            // Primitive values have no members worth listing, so they come back as a single
            // indented line.
            if (t.IsPrimitive) {
                return indent + o?.ToString();
            }

            // Empty lists are used when a kind of member is not requested, so the Concat below
            // needs no null checks.
            IEnumerable<MemberInfo> fields = new List<MemberInfo>();
            if (getFields) {
                fields = t.GetRuntimeFields();
            }

            IEnumerable<MemberInfo> properties = new List<MemberInfo>();
            if (getProps) {
                properties = t.GetRuntimeProperties();
            }

            mainsb.Append(Environment.NewLine);
            mainsb.Append(indent + "-" + t.Name + Environment.NewLine);

            foreach (var member in fields.Concat(properties)) {

                object val = member.TryGetValue(o);

                // Member lines get one tab more than the type header, marking them as its
                // children.
                for (int i = 0; i <= depthTotal - depthCurr; i++) {
                    mainsb.Append("\t");
                }

                mainsb.Append(" - " + member.Name);
                mainsb.Append(": ");

                // Passing depthCurr - 1 is what eventually makes FormatValue stop recursing once
                // the counter drops below zero.
                mainsb.Append(FormatValue(val, member.Name, getFields, getProps, depthTotal, depthCurr - 1));

                mainsb.Append(Environment.NewLine);
            }

            return mainsb.ToString();
        }


        /// <summary>
        /// Picks a rendering by runtime type; case order matters because byte[] and char[] must be
        /// matched before the general Array case.
        /// </summary>
        private static string FormatValue(object o, string memberName, bool getFields, bool getProps, int depthTotal, int depthCur)
        {
            if (o == null) {
                return "null";
            }
            switch (o) {

                case string s:
                    return s;

                case byte[] buf:
                    return Utility.Stringify(buf) + " - " + buf.ToUTF8String();

                case char[] buf:
                    // Treats the chars as a zero-terminated buffer, so output stops at the first
                    // '\0'.
                    return new string(buf.TakeWhile(c => c > '\0').ToArray());

                case Array array:
                    string str = "";
                    int i = 0;
                    foreach (object eo in array) {
                        // Once depthCur is below zero every element is skipped and the array
                        // renders as an empty string.
                        if (depthCur >= 0) {
                            string sDump = ObjectDumper.Dump(eo, true, true, depthTotal, depthCur);
                            str += $"{sDump} [{i++}]";

                            // Elements of this member are also decoded as packed dates with
                            // FromIndexFormat, which casts each element to UInt16.
                            if (memberName == "sectorsStartDates") {
                                str += ((UInt16)eo).FromIndexFormat();
                            }

                            str += Environment.NewLine;
                        }
                    }
                    return str;

                case UInt16 u16:
                    return $"{u16} [0x{u16:X2}]";

                case UInt32 u32:
                    // A UInt32 member named Timestamp additionally gets its value converted by
                    // Utility.DateTimeFromSNTP.
                    return $"{u32} [0x{u32:X4}]" + ((memberName == "Timestamp") ? (" " + Utility.DateTimeFromSNTP(u32).ToString()) : "");

                case float flt:
                    return $"{flt:F2}";

                case byte b8:
                    return $"{b8}";

                case UInt64 ulng:
                    return $"{ulng}";

                case bool bb:
                    return bb.ToString();


                default:

                    object obj = o;
                    try {
                        // Enums print their name through ToString instead of being expanded as
                        // objects; any exception in this check is swallowed and the value falls
                        // through to the object path.
                        if (o.GetType().IsEnum) {
                            var v = Enum.GetValues(o.GetType());
                            return obj.ToString();
                        }
                    }
                    catch { }


                    if (depthCur >= 0)
                        return ObjectDumper.Dump(o, true, true, depthTotal, depthCur);
                    else
                        return "[OBJECT]" + o?.ToString();
            }
        }
    }


    internal static class MemberInfoExtensions
    {
        /// <summary>
        /// Reads a field or property value by reflection and never throws. Any failure, such as a
        /// getter that throws or an indexed property read without arguments, becomes the string
        /// "{message}", which is printed in place of the value, so one bad member does not abort
        /// the whole dump.
        /// </summary>
        internal static object TryGetValue(this MemberInfo member, object element)
        {
            object val;
            try {
                if (member is FieldInfo field) {
                    val = field.GetValue(element);
                }
                else if (member is PropertyInfo prop) {
                    val = prop.GetValue(element);
                }
                else {
                    throw new Exception("Nor field neither property");
                }
            }
            catch (Exception e) {
                val = "{" + e.Message + "}";
            }
            return val;
        }


        /// <summary>
        /// ushort holds 16bits, the most significant 7 bits represents year, taking value from 0 - 127 that may be added to the base year of 2000,
        /// the 4 following bits represents months, taking value from 0 - 15 where valid months are 1 - 12
        /// the 5 least bits represents the day of month, taking values from 0 - 31 where valid days are 1 - 31
        /// yyyy yyyM MMMD DDDD
        /// </summary>
        internal static string FromIndexFormat(this ushort index)
        {
            ushort yearMask = 65024; //1111 1110 0000 0000, 
            // 480 is 0000 0001 1110 0000, the four month bits, shifted down by 5 below.
            ushort monthMask = 480;
            byte dayMask = 31;

            // Example: index 10863 (0x2A6F) holds year 21, month 3 and day 15 and yields
            // "2021-03-15"; months outside 1–12 or days of 0 are printed as they are, since
            // nothing validates them.
            ushort year = (ushort)(((index & yearMask) >> 9) + 2000); //actual year = base + stored value
            byte month = (byte)((index & monthMask) >> 5);
            byte day = (byte)((index & dayMask));

            return year.ToString("D4") + "-" + month.ToString("D2") + "-" + day.ToString("D2");
        }
    }
}

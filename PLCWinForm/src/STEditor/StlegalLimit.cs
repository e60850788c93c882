/*
 * Checks literal text typed for a PLC variable against its IEC data type and rewrites accepted
 * values into a canonical spelling. Each IsValid method takes the type name, value and message by
 * ref and returns 0 or a negative code. It writes a reason into the message on failure and may
 * replace sValue on success. Integers are classified by radix prefix and range-checked as unsigned
 * or signed, floats by magnitude, and time literals by regex and then field by field.
 * GetDefaultReadlyVal supplies starting values and FindParentOfType walks up the control tree.
 */
using PLCWinForm.Base;
using System;
using System.Linq;
using System.Text.RegularExpressions;


/// <summary>
/// 判断变量类型
/// </summary>
namespace PLCWinForm.STEditor
{
    /// <summary>
    /// Bounds of the signed and unsigned 8- to 64-bit integer types as typed constants.
    /// </summary>
    public class IntegerLimits
    {
        // Signed integer limits
        public const sbyte INT8_MIN = -128;
        public const sbyte INT8_MAX = 127;

        public const short INT16_MIN = -32768;
        public const short INT16_MAX = 32767;

        public const int INT32_MIN = -2147483648;
        public const int INT32_MAX = 2147483647;

        public const long INT64_MIN = -9223372036854775808;
        public const long INT64_MAX = 9223372036854775807;

        // Unsigned integer limits
        public const byte UINT8_MAX = 255;

        public const ushort UINT16_MAX = 65535;

        public const uint UINT32_MAX = 4294967295;

        public const ulong UINT64_MAX = 18446744073709551615;
    }


    /// <summary>
    /// 静态类，用于字符串参数合法性判断
    /// </summary>
    public class StCheck
    {
        /// <summary>
        /// Lookups here ignore case, while the switch statements in the checks below compare type
        /// names exactly, so "int" is in this set but gets -4 from IsValidIntegerVal.
        /// </summary>
        public static readonly System.Collections.Generic.HashSet<string> ValidTypes = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "BOOL", "BYTE", "WORD", "DWORD", "LWORD",
            "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT",
            "REAL", "LREAL",
            "TIME", "TIME_OF_DAY", "DATE", "DATE_AND_TIME", "LTIME",
            "STRING"
        };
        /// <summary>
        /// 分整数类型检查
        /// </summary>
        /// <param name="sDataType"></param>
        /// <param name="sValue"></param>
        /// <param name="sErrorMsg"></param>
        /// <returns>-1.数据类型或者值为空；-2格式不正确；-3超出范围；-4找不到数据类型；0:OK</returns>
        public static int IsValidIntegerVal(ref string sDataType, ref string sValue, ref string sErrorMsg)
        {
            // Null and empty both count as missing, for either argument.
            if (string.IsNullOrEmpty(sDataType) || string.IsNullOrEmpty(sValue))
            {
                sErrorMsg = Languange.GetString("STR_36006", "PLCWinForm", "STR");
                return -1;
            }

            // 正则表达式匹配不同格式
            Regex regexDecimal = new Regex(@"^-?\d+$");
            // The based forms take the radix, a # and unsigned digits valid in that radix, e.g.
            // 8#17 or 16#FF; only the decimal form above may carry a minus sign.
            Regex regexBinary = new Regex(@"^2#[01]+$");
            Regex regexOctal = new Regex(@"^8#[0-7]+$");
            Regex regexHex = new Regex(@"^16#[0-9A-Fa-f]+$");

            string sDigit;
            int nBase = 10;
            // The patterns are tried in order and a value matches at most one of them, since each
            // based form needs its own prefix.
            if (regexDecimal.IsMatch(sValue))
            {
                sDigit = sValue;
            }
            else if (regexBinary.IsMatch(sValue))
            {
                nBase = 2;
                // Drops the two-character prefix 2# or 8#; hex below drops three characters for
                // 16#. Example: 16#00FF leaves "00FF" with base 16.
                sDigit = sValue.Substring(2);
            }
            else if (regexOctal.IsMatch(sValue))
            {
                nBase = 8;
                sDigit = sValue.Substring(2);
            }
            else if (regexHex.IsMatch(sValue))
            {
                nBase = 16;
                sDigit = sValue.Substring(3);
            }
            else
            {
                sErrorMsg = Languange.GetString("STR_36007", "PLCWinForm", "STR");
                return -2;
            }

            // Unsigned types get their range here; any other name, signed or unknown, goes to the
            // signed switch further down. BIT is handled even though it is not in ValidTypes.
            ulong nMin = 0, nMax = 0, nData = 0;
            bool bUnsigned = true;
            switch (sDataType)
            {
                case "BYTE":
                case "USINT":
                    nMin = 0;
                    nMax = 255;
                    break;
                case "WORD":
                case "UINT":
                    nMin = 0;
                    nMax = 65535;
                    break;
                case "DWORD":
                case "UDINT":
                    nMin = 0;
                    nMax = 4294967295;
                    break;
                case "LWORD":
                    nMin = 0;
                    nMax = 18446744073709551615;
                    break;
                case "BIT":
                    nMin = 0;
                    nMax = 1;
                    break;
                default:
                    bUnsigned = false;
                    break;
            }

            if (bUnsigned)
            {
                // A minus sign can only come from the decimal form. When one is present, the
                // message is set and control falls through to the signed switch.
                if (sDigit.Contains("-"))
                {
                    sErrorMsg = $"{"请输入符合格式的文本"}:{nMin},{nMax}";
                }
                else
                {
                    try
                    {
                        // Out-of-range values and digit strings too long for 64 bits both end in
                        // the catch. For example, BYTE with 16#1FF parses to 511, exceeds 255 and
                        // returns -3.
                        nData = Convert.ToUInt64(sDigit, nBase);
                        if (nData < nMin || nData > nMax)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                    }
                    catch (Exception ex) when (ex is ArgumentOutOfRangeException || ex is OverflowException)
                    {
                        sErrorMsg = $"请输入{nMin}~{nMax}之间的整数";
                        return -3;
                    }

                    // Based literals are rewritten without leading zeros, keeping one zero if
                    // nothing else is left: 16#00FF becomes 16#FF and 2#000 becomes 2#0. Decimal
                    // text is returned as typed.
                    switch (nBase)
                    {
                        case 16:
                        case 8:
                        case 2:
                            {
                                string s = sDigit.TrimStart(new char[] { '0' });
                                s = string.IsNullOrEmpty(s) ? "0" : s;
                                sValue = $"{nBase}#{s}";
                                break;
                            }
                    }

                    return 0;
                }
            }

            // Reached for signed type names, for unsigned ones whose value had a minus sign, and
            // for unknown names. The default case turns unknown names into -4, and REAL, BOOL and
            // lowercase names count as unknown here.
            long sMinVal = 0, sMaxVal = 0, sData = 0;
            switch (sDataType)
            {
                case "SINT":
                    sMinVal = -128;
                    sMaxVal = 127;
                    break;
                case "INT":
                    sMinVal = -32768;
                    sMaxVal = 32767;
                    break;
                case "DINT":
                    sMinVal = -2147483648;
                    sMaxVal = 2147483647;
                    break;
                case "LINT":
                    sMinVal = long.MinValue;
                    sMaxVal = long.MaxValue;
                    break;
                default:
                    return -4;
            }

            try
            {
                // Digit strings that do not fit 64 bits throw OverflowException, reported with the
                // type's range as -3; INT with 40000 gives 40000 > 32767 and also -3.
                sData = Convert.ToInt64(sDigit, nBase);
                if (sData < sMinVal || sData > sMaxVal)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex) when (ex is ArgumentOutOfRangeException || ex is OverflowException)
            {
                sErrorMsg = $"请输入{sMinVal}~{sMaxVal}之间的整数";
                return -3;
            }
            // Gives based literals the same canonical form as the unsigned path.
            switch (nBase)
            {
                case 16:
                case 8:
                case 2:
                    {
                        string s = sDigit.TrimStart(new char[] { '0' });
                        s = string.IsNullOrEmpty(s) ? "0" : s;
                        sValue = $"{nBase}#{s}";
                        break;
                    }
            }
            return 0;
        }

        /// <summary>
        /// 浮点数检查
        /// </summary>
        /// <param name="sDataType">传入的数据类型</param>
        /// <param name="sValue">数值</param>
        /// <param name="sMsgError">错误信息</param>
        /// <returns>-1:数据类型或者值为空;-2:该数据类型的值表达式格式不正确;-3:数值超出该类型表达范围;-4:找不到该数据类型;0:OK</returns>
        public static int IsValidFloatVal(ref string sDataType, ref string sValue, ref string sMsgError)
        {
            if (string.IsNullOrEmpty(sDataType) || string.IsNullOrEmpty(sValue))
            {
                sMsgError = "数据类型或者值为空";
                return -1;
            }
            // 使用正则表达式判断 sValue 是否是符合浮点数的要求
            var floatPattern = @"^[-+]?\d*\.?\d+(?:[eE][-+]?\d+)?$";

            // The pattern allows an optional sign, digits with an optional point and at least one
            // digit after it, and an optional exponent. So ".5", "3" and "-1.5e3" match, while
            // "1." and "16#FF" do not.
            if (!Regex.IsMatch(sValue, floatPattern))
            {
                sMsgError = "该数据类型的值表达式格式不正确!";
                return -2;
            }

            string sMin = string.Empty;
            string sMax = string.Empty;
            // Each branch sets sMin and sMax before parsing, so the catch message can show that
            // type's bounds.
            try
            {
                if (sDataType == "LREAL")
                {
                    // The bounds are magnitudes: a negative value is checked against -sMax to -sMin
                    // through its absolute value.
                    sMin = "2.225073858507202E-308";
                    sMax = "1.797693134862315E+308";

                    // The invariant culture expects a dot as decimal separator whatever the system
                    // locale. An exponent too large ends in -3, either as infinity here or as
                    // OverflowException from Parse, depending on the .NET runtime.
                    double dData = Math.Abs(double.Parse(sValue, System.Globalization.CultureInfo.InvariantCulture));
                    if (double.IsInfinity(dData) || double.IsNaN(dData) ||
                        dData < double.Parse(sMin, System.Globalization.CultureInfo.InvariantCulture) ||
                        dData > double.Parse(sMax, System.Globalization.CultureInfo.InvariantCulture))
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                else if (sDataType == "REAL")
                {
                    sMin = "1.175495E-38";
                    sMax = "3.402823E+38";

                    // The same magnitude check at float precision; 3.5E+38 exceeds the bound and
                    // returns -3.
                    float fData = Math.Abs(float.Parse(sValue, System.Globalization.CultureInfo.InvariantCulture));
                    if (float.IsInfinity(fData) || float.IsNaN(fData) ||
                        fData < float.Parse(sMin, System.Globalization.CultureInfo.InvariantCulture) ||
                        fData > float.Parse(sMax, System.Globalization.CultureInfo.InvariantCulture))
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // Any other type name, including lowercase spellings, returns -4 without
                    // touching the message.
                    return -4;
                }
            }
            catch (Exception e) when (e is ArgumentOutOfRangeException || e is OverflowException)
            {
                // The ± marks show that the bounds apply to the magnitude, in line with the
                // Math.Abs checks.
                sMsgError = $"请输入±{sMin}~±{sMax}之间的浮点数";
                return -3;
            }

            return 0;
        }
        /// <summary>
        /// 时间类型检查
        /// </summary>
        /// <param name="sDataType">数据类型</param>
        /// <param name="sValue">时间字符串</param>
        /// <param name="sMsgError">错误消息</param>
        /// <returns>-1:数据类型或者值为空;-2:该数据类型的值表达式格式不正确;-3:找不到该数据类型;0:OK</returns>
        public static int IsValidTimeVal(ref string sDataType, ref string sValue, ref string sMsgError)
        {
            if (string.IsNullOrEmpty(sDataType) || string.IsNullOrEmpty(sValue))
            {
                sMsgError = "数据类型或者值为空";
                return -1;
            }

            string sPattern;
            // The prefix stripped before field parsing is normally the type name plus #, but
            // TIME_OF_DAY and DATE_AND_TIME use the short forms TOD# and DT#.
            var sPrefix = sDataType + "#";
            switch (sDataType)
            {
                case "TIME":
                    sPattern = @"TIME#(\d+)(ms|MS)";
                    break;
                case "TIME_OF_DAY":
                    sPattern = @"TOD#(\d+):(\d+):(\d+)\.(\d+)";
                    sPrefix = "TOD#";
                    break;
                case "DATE":
                    sPattern = @"DATE#(\d+)-(\d+)-(\d+)";
                    break;
                case "DATE_AND_TIME":
                    sPattern = @"DT#(\d+)-(\d+)-(\d+)-(\d+):(\d+):(\d+)";
                    sPrefix = "DT#";
                    break;
                case "LTIME":
                    sPattern = @"LTIME#(\d+)(ns|NS)";
                    break;
                default:
                    return -3;
            }

            // A value that does not match the type's pattern returns -2; for example, TIME#5s
            // fails for TIME because ms is required.
            var regex = new Regex(sPattern);
            if (!regex.IsMatch(sValue))
            {
                sMsgError = "该数据类型的值表达式格式不正确!";
                return -2;
            }

            string sTimeStr = sValue;
            if (sTimeStr.StartsWith(sPrefix))
            {
                sTimeStr = sTimeStr.Substring(sPrefix.Length);
            }

            try
            {
                switch (sDataType)
                {
                    case "TIME":
                        {
                            // Removes every m, s, M or S, then parses the rest as milliseconds:
                            // TIME#007MS becomes 7 and is written back as TIME#7ms.
                            sTimeStr = RemoveChar(sTimeStr, new[] { 'm', 's', 'M', 'S' });
                            long maxVal = 4294967295;
                            long sTime = long.Parse(sTimeStr);
                            try
                            {
                                // A value above 4294967295 ms returns -2 here, not -3 as in the
                                // numeric checks.
                                if (sTime < 0 || sTime > maxVal)
                                {
                                    throw new ArgumentOutOfRangeException();
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                sMsgError = $"TIME范围在0~{maxVal}ms之间";
                                return -2;
                            }
                            sValue = $"{sDataType}#{sTime}ms";
                            break;
                        }


                    case "TIME_OF_DAY":
                        {
                            // Splits into hours, minutes, seconds and fraction; any other number
                            // of parts returns -2.
                            var parts = sTimeStr.Split(':', '.');
                            if (parts.Length != 4)
                            {
                                sMsgError = "该数据类型的值表达式格式不正确!";
                                return -2;
                            }
                            // int.Parse of an over-long field throws OverflowException, which the
                            // outer catch turns into -2.
                            int h = int.Parse(parts[0]);
                            int m = int.Parse(parts[1]);
                            int s = int.Parse(parts[2]);
                            // The digits after the point are a fraction of a second: .5 is 500 ms.
                            int ms = int.Parse(parts[3].PadRight(3, '0'));
                            // A fraction with more than three digits, such as .1234, reads as 1234
                            // and is rejected.
                            if (h < 0 || h > 23 || m < 0 || m > 59 || s < 0 || s > 59 || ms < 0 || ms > 999)
                            {
                                sMsgError = "TIME_OF_DAY范围在0:0:0.000 ~ 23:59:59.999之间";
                                return -2;
                            }
                            // D1 keeps the time fields unpadded and milliseconds padded to three,
                            // e.g. 7:5:3.42 becomes TOD#7:5:3.420.
                            sValue = $"TOD#{h:D1}:{m:D1}:{s:D1}.{ms:D3}";
                            break;
                        }

                    case "DATE":
                        {
                            // The fields must be numeric and form a real calendar date per
                            // IsValidDate; year, month and day are written back padded to 4, 2 and
                            // 2 digits.
                            var parts = sTimeStr.Split('-');
                            if (parts.Length != 3)
                            {
                                sMsgError = $"DATE范围在1970-01-01 ~ 2106-02-07";
                                return -2;
                            }
                            int y = int.Parse(parts[0]);
                            int m = int.Parse(parts[1]);
                            int d = int.Parse(parts[2]);
                            if (!IsValidDate(y, m, d))
                            {
                                sMsgError = $"DATE范围在1970-01-01 ~ 2106-02-07";
                                return -2;
                            }
                            sValue = $"DATE#{y:D4}-{m:D2}-{d:D2}";
                            break;
                        }
                    case "DATE_AND_TIME":
                        {
                            // The date and time are joined by a hyphen, so splitting on both
                            // separators yields six fields in order.
                            var parts = sTimeStr.Split('-', ':');
                            if (parts.Length != 6)
                            {
                                sMsgError = "DATE_AND_TIME范围在1970-01-01-0:0:0 ~ 2106-02-07-06:28:15";
                                return -2;
                            }
                            int y = int.Parse(parts[0]);
                            int m = int.Parse(parts[1]);
                            int d = int.Parse(parts[2]);
                            int h = int.Parse(parts[3]);
                            int min = int.Parse(parts[4]);
                            int s = int.Parse(parts[5]);

                            if (!IsValidDate(y, m, d) || h < 0 || h > 23 || min < 0 || min > 59 || s < 0 || s > 59)
                            {
                                sMsgError = "DATE_AND_TIME范围在1970-01-01-0:0:0 ~ 2106-02-07-06:28:15";
                                return -2;
                            }

                            // 年月日之外的时间范围
                            if (y == 2106 && m == 2 && d == 7)
                            {
                                // On that last day, hour, minute and second are compared in turn,
                                // so 06:28:16 is rejected while 06:28:15 passes.
                                if (h > 6 || (h == 6 && min > 28) || (h == 6 && min == 28 && s > 15))
                                {
                                    sMsgError = "DATE_AND_TIME范围在1970-01-01-0:0:0 ~ 2106-02-07-06:28:15";
                                    return -2;
                                }
                            }
                            // Every field is zero-padded in the canonical form, unlike
                            // TIME_OF_DAY.
                            sValue = $"DT#{y:D4}-{m:D2}-{d:D2}-{h:D2}:{min:D2}:{s:D2}";
                            break;
                        }
                    case "LTIME":
                        {
                            // Strips every n, s, N or S and parses the rest as nanoseconds; a
                            // number above ulong.MaxValue throws OverflowException here, which the
                            // outer catch turns into -2.
                            sTimeStr = RemoveChar(sTimeStr, new[] { 'n', 's', 'N', 'S' });
                            string sTimeMax = $"{ulong.MaxValue}";
                            var sTime = ulong.Parse(sTimeStr);

                            try
                            {
                                if ((sTimeStr.Length > sTimeMax.Length) ||
                                    ((sTimeStr.Length == sTimeMax.Length) && (string.Compare(sTimeStr, sTimeMax) > 0)))
                                {
                                    throw new ArgumentOutOfRangeException();
                                }
                                else
                                {
                                    // The canonical form drops leading zeros: LTIME#0010ns becomes
                                    // LTIME#10ns.
                                    sValue = $"{sDataType}#{sTime}ns";
                                }
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                sMsgError = $"{sDataType}范围在0~{ulong.MaxValue}ns";
                            }
                            break;
                        }
                    default:
                        return -3;
                }

            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // FormatException or OverflowException from any of the numeric parses above ends
                // here.
                sMsgError = "该数据类型的值表达式格式不正确!";
                return -2;
            }
            return 0;
        }
        /// <summary>
        /// 布尔类型检查
        /// </summary>
        /// <param name="sDataType">数据类型</param>
        /// <param name="sValue">布尔值</param>
        /// <param name="sMsgError">错误消息</param>
        /// <returns>-1:数据类型或者值为空;-2:布尔类型的值只能是TRUE或FALSE;0:OK</returns>
        public static int IsValidBOOL(ref string sDataType, ref string sValue, ref string sMsgError)
        {
            if (string.IsNullOrEmpty(sDataType) || string.IsNullOrEmpty(sValue))
            {
                sMsgError = "数据类型或者值为空!";
                return -1;
            }

            // Only the type BOOL is checked, and only the exact uppercase TRUE or FALSE pass; any
            // other non-empty type returns 0 unchecked.
            if (sDataType == "BOOL")
            {
                if (sValue != "TRUE" && sValue != "FALSE")
                {
                    sMsgError = "布尔类型的值只能是TRUE或FALSE";
                    return -2;
                }
            }

            return 0;
        }

        /// <summary>
        /// 获取默认值
        /// </summary>
        public static string GetDefaultReadlyVal(string sType)
        {
            // Built anew on each call. The lookup is case-sensitive, and a null type throws
            // ArgumentNullException from TryGetValue.
            var dic = new System.Collections.Generic.Dictionary<string, string>
            {
                {"BOOL","FALSE" },
                {"REAL","0" },
                {"LREAL","0" },
                {"TIME","TIME#0ms" },
                {"TIME_OF_DAY","TOD#0:0:0.000" },
                {"DATE","DATE#1970-1-1" },
                {"DATE_AND_TIME", "DT#1970-1-1-0:0:0" },
                {"LTIME","LTIME#0ns" },                                
            };
            // Types not listed, such as the integer types and STRING, get "0".
            return !dic.TryGetValue(sType, out var result) ? "0" : result;
        }


        /// <summary>
        /// 查找控件的父节点
        /// </summary>
        /// <typeparam name="T">子节点类型</typeparam>
        /// <param name="control">当前控件</param>
        /// <returns>可转换的父节点</returns>
        public static T FindParentOfType<T>(System.Windows.Forms.Control control) where T : System.Windows.Forms.Control
        {
            // Checks the control itself first, then each parent, and returns null once past the
            // top of the tree.
            while (control != null)
            {
                if (control is T result)
                {
                    return result;
                }
                control = control.Parent;
            }
            return null;
        }

        /// <summary>
        /// 判断日期是否合法（包括闰年和月份天数）
        /// </summary>
        /// <returns>true合法 false不合法</returns>
        private static bool IsValidDate(int year, int month, int day)
        {
            // Year 0 is accepted. The Gregorian leap rule is applied to any year, as DateTime.IsLeapYear
            // throws for years outside 1 to 9999.
            if (year < 0 || month < 1 || month > 12 || day < 1 || day > 31)
            {
                return false;
            }
            // Example: 1900 is divisible by 100 but not by 400, so its February has 28 days; 2000
            // is divisible by 400 and allows 29.
            if (month == 2)
            {
                if (year % 4 == 0 && (year % 100 != 0 || year % 400 == 0))
                {
                    return day <= 29;
                }
                else
                {
                    return day <= 28;
                }
            }

            // The first check already allows day 31 for every month; here April, June, September
            // and November are capped at 30.
            switch (month)
            {
                case 4:
                case 6:
                case 9:
                case 11:
                    {
                        return day <= 30;
                    }
                default:
                    {
                        return day <= 31;
                    }

            }
        }


        /// <summary>
        /// Removes each listed character wherever it occurs, not only at the end.
        /// </summary>
        private static string RemoveChar(string input, char[] charsToRemove)
        {
            foreach (var ch in charsToRemove)
            {
                input = input.Replace(ch.ToString(), string.Empty);
            }
            return input;
        }

    }
}

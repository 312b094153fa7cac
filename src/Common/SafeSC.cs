using System.Text.RegularExpressions;

namespace EvreTix.Common
{
    public class SafeSC
    {
        /// <summary>
        /// 含 SQL 注入特征（单引号、注释 -- 或 /*，或单独的词 select、insert、update、delete、drop、exec、union、truncate）时为 true
        /// </summary>
        public static bool CheckData(string value)
        {
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"'|--|/\*|\b(select|insert|update|delete|drop|exec|union|truncate)\b", RegexOptions.IgnoreCase);
        }
    }
}

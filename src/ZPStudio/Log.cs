/*
 * Thin wrappers over Unity's Debug logging.
 */
using System;
using UnityEngine;

namespace ZPStudio
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public static class Log
    {
        public static void Info(string format, params object[] args)
        {
            // Formats only when args are given, so braces in a plain message stay literal;
            // Info("{0} hits", 3) logs "3 hits".
            Debug.Log(args.Length > 0 ? string.Format(format, args) : format);
        }

        public static void Exception(Exception e)
        {
            Debug.LogException(e);
        }
    }
}

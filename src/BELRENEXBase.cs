/*
 * Small shared helpers: a no-argument delegate type, file checks and names, error logging, a
 * string-keyed dictionary with typed reads, and a per-type instance cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BELRENEXBase
{
    public delegate void BELRENEXAction();

    public static class BELRENEXBaseConstants
    {
        public const string VersionInfoFileName = "VersionInfo.dat";
    }

    public static class BELRENEXBaseUtilities
    {
        public static bool CheckForExists(string folder, string fileName)
        {
            // Plain concatenation, so the folder must end with a separator, as LocalPath's folders
            // do.
            return File.Exists(folder + fileName);
        }

        /// <summary>
        /// Base name of the save-slot files; the slot number is appended to it.
        /// </summary>
        public static string GameStateFileName()
        {
            return "GameState";
        }
    }

    public static class D
    {
        public static void Error(string message, bool withStackTrace)
        {
            Debug.LogError(withStackTrace ? message + Environment.NewLine + Environment.StackTrace : message);
        }
    }

    public class DictionaryExtended : Dictionary<string, object>
    {
        public T Get<T>(string key)
        {
            // Throws KeyNotFoundException for a missing key and InvalidCastException for a wrong
            // type; GameLoader stores numbers as double.
            return (T)this[key];
        }
    }

    /// <summary>
    /// One shared instance per type, made on first use.
    /// </summary>
    public static class Service
    {
        static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();

        /// <summary>
        /// The first call builds T with its parameterless constructor, and every later call returns
        /// that same object.
        /// </summary>
        public static T Get<T>() where T : new()
        {
            if (!s_services.TryGetValue(typeof(T), out object service))
            {
                service = new T();
                s_services.Add(typeof(T), service);
            }
            return (T)service;
        }
    }
}

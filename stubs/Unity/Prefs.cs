// Stand-in for Unity's PlayerPrefs (kept in one file under UNITY_DATA_DIR) and for the ZPlayerPrefs asset,
// which stores keys and values through PlayerPrefs encrypted with the pass and salt given to Initialize.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        public static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("UNITY_DATA_DIR") ?? ".", "playerprefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                        {
                            var parts = line.Split('\t');
                            values[Decode(parts[0])] = Decode(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>Drops the values held in memory, so that the next read comes from the file.</summary>
        public static void Reload() { values = null; }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            // Unlike Unity, which writes preferences to disk only on Save or when the application
            // quits, this stub rewrites the whole file on every SetString.
            File.WriteAllLines(FilePath, Values.Select(p => Encode(p.Key) + "\t" + Encode(p.Value)));
        }

        private static string Encode(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

        private static string Decode(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));
    }
}

public static class ZPlayerPrefs
{
    private static byte[] key, iv;

    public static void Initialize(string newPassword, string newSalt)
    {
        byte[] salt = SHA256.HashData(Encoding.UTF8.GetBytes(newSalt ?? ""));
        using (var derive = new Rfc2898DeriveBytes(newPassword ?? "", salt, 1000, HashAlgorithmName.SHA256))
        {
            key = derive.GetBytes(32);
            iv = derive.GetBytes(16);
        }
    }

    private static string Encrypt(string plain)
    {
        if (key == null) Initialize("", "");
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), iv));
        }
    }

    private static string Decrypt(string cipher)
    {
        if (key == null) Initialize("", "");
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher), iv));
        }
    }

    public static bool HasKey(string key) => UnityEngine.PlayerPrefs.HasKey(Encrypt(key));

    public static string GetString(string key)
    {
        string stored = UnityEngine.PlayerPrefs.GetString(Encrypt(key));
        if (stored == "") return "";
        try { return Decrypt(stored); }
        catch (CryptographicException) { return ""; }
    }

    public static void SetString(string key, string value) => UnityEngine.PlayerPrefs.SetString(Encrypt(key), Encrypt(value ?? ""));
}

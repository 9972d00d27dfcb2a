/*
 * Keeps key-value pairs in a text file under Application.persistentDataPath, one "key| value" line
 * each, joined by Environment.NewLine and run as a whole through a byte-shift cipher. Every getter
 * reads and decrypts the whole file, takes the first line whose text before '|' equals the key and
 * parses the rest, falling back to its default when the file is missing, nothing matches or
 * reading fails. Every setter rewrites the whole file, replacing matching lines or appending one,
 * and creates the file with a single line if it is absent. Vectors and quaternions are stored as
 * one float entry per component under key.x, key.y, key.z and key.w.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

public static class PlayerPrefsToFile
{
    public const string DefaultFileName = "SaveData.dat";
    /// <summary>
    /// Readers and writers must share this setting: a file written with the cipher on is read back
    /// still shifted when the setting is off.
    /// </summary>
    public static bool EncryptData = true;
    /// <summary>
    /// Evaluated once when the class is first used; each method appends the file name to it.
    /// </summary>
    public static string BasePath = Application.persistentDataPath + "/";

    /// <summary>
    /// Returns default_value for a missing file or when no line matches; an I/O error or an
    /// unparsable value logs a warning and returns it too.
    /// </summary>
    public static int GetInt(string key, int default_value = 0, string FileName = "SaveData.dat")
    {
        // This local hides the static Path class inside the method.
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        try
        {
            // The using block disposes the reader even when parsing throws.
            using (StreamReader reader = new StreamReader(Path))
            {
                string con = reader.ReadToEnd();
                con = Decrypt(con);
                string[] cont_lines = con.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                foreach (string c in cont_lines)
                {
                    // Only the first matching line is read, so with duplicate keys the earliest
                    // wins.
                    if (c.CustomStringContains(key))
                    {
                        int index = c.IndexOf(key);
                        // For the line "LEVEL| 7" the key starts at 0 and start lands on the space
                        // after '|', so value is " 7", which int.Parse accepts.
                        int start = index + key.Length + 1;
                        string value = c.Substring(start);
                        value.Trim();
                        int val = int.Parse(value);
                        return val;
                    }
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return default_value;
    }

    /// <summary>
    /// Writes a new file holding just this encrypted line if none exists; otherwise decrypts, edits
    /// and rewrites the whole file.
    /// </summary>
    public static void SetInt(string key, int value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            StreamWriter writer = File.CreateText(Path);
            // A new file starts with this line and no leading newline.
            writer.Write(Encrypt(key + "| " + value.ToString()));
            writer.Flush();
            writer.Close();
        }
        else
        {
            string content;

            StreamReader sr = File.OpenText(Path);
            content = sr.ReadToEnd();
            content = Decrypt(content);
            // The reader is closed before CheckKey opens the file again and before the
            // StreamWriter below truncates and overwrites it.
            sr.Close();

            // A line whose key matches exactly is replaced; otherwise a line is added.
            if (CheckKey(key, FileName))
            {
                string[] cont_lines = content.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                for (int i = 0; i < cont_lines.Length; i++)
                {
                    // Every line with this key is replaced, so duplicate entries all take the new
                    // value.
                    if (cont_lines[i].CustomStringContains(key))
                    {
                        cont_lines[i] = key + "| " + value.ToString();
                    }
                }
                // Rejoining with the same separator keeps the other lines unchanged.
                content = string.Join(System.Environment.NewLine, cont_lines);
            }
            else
            {
                // After DeleteAll the content is empty, so this leaves a blank first line, which
                // matches no non-empty key.
                content = content + System.Environment.NewLine + key + "| " + value.ToString();
            }

            content = Encrypt(content);
            StreamWriter sw = new StreamWriter(Path);
            sw.Write(content);
            sw.Flush();
            sw.Close();
        }
    }

    /// <summary>
    /// Same lookup and fallbacks as GetInt; float.Parse, like float.ToString in SetFloat, follows
    /// the current culture.
    /// </summary>
    public static float GetFloat(string key, float default_value = 0, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        try
        {
            using (StreamReader reader = new StreamReader(Path))
            {
                string con = reader.ReadToEnd();
                con = Decrypt(con);
                string[] cont_lines = con.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                foreach (string c in cont_lines)
                {
                    if (c.CustomStringContains(key))
                    {
                        int index = c.IndexOf(key);
                        int start = index + key.Length + 1;
                        string value = c.Substring(start);
                        value.Trim();
                        // float.Parse also skips the leading space; an empty or malformed value
                        // throws and is caught below.
                        float val = float.Parse(value);
                        return val;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return default_value;
    }

    /// <summary>
    /// Same create-or-rewrite steps as SetInt; vector and quaternion data all pass through here one
    /// component at a time.
    /// </summary>
    public static void SetFloat(string key, float value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            StreamWriter writer = File.CreateText(Path);
            writer.Write(Encrypt(key + "| " + value.ToString()));
            writer.Flush();
            writer.Close();
        }
        else
        {
            string content;

            StreamReader sr = File.OpenText(Path);
            content = sr.ReadToEnd();
            content = Decrypt(content);
            sr.Close();

            if (CheckKey(key, FileName))
            {
                string[] cont_lines = content.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                for (int i = 0; i < cont_lines.Length; i++)
                {
                    if (cont_lines[i].CustomStringContains(key))
                    {
                        cont_lines[i] = key + "| " + value.ToString();
                    }
                }
                content = string.Join(System.Environment.NewLine, cont_lines);
            }
            else
            {
                content = content + System.Environment.NewLine + key + "| " + value.ToString();
            }
            content = Encrypt(content);
            StreamWriter sw = new StreamWriter(Path);
            sw.Write(content);
            sw.Flush();
            sw.Close();
        }
    }

    /// <summary>
    /// Same lookup as GetInt, but returns the text after "| " unparsed; the default is "NO_VALUE".
    /// </summary>
    public static string GetString(string key, string default_value = "NO_VALUE", string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        try
        {
            using (StreamReader reader = new StreamReader(Path))
            {
                string con = reader.ReadToEnd();
                con = Decrypt(con);
                string[] cont_lines = con.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                foreach (string c in cont_lines)
                {
                    if (c.CustomStringContains(key))
                    {
                        int index = c.IndexOf(key);
                        int start = index + key.Length + 1;
                        // Skips the space written after the '|'.
                        string value = c.Substring(start + 1);
                        return value;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return default_value;
    }

    /// <summary>
    /// Same create-or-rewrite steps as SetInt; a null value throws at value.ToString().
    /// </summary>
    public static void SetString(string key, string value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            StreamWriter writer = File.CreateText(Path);
            writer.Write(Encrypt(key + "| " + value.ToString()));
            writer.Flush();
            writer.Close();
        }
        else
        {
            string content;

            StreamReader sr = File.OpenText(Path);
            content = sr.ReadToEnd();
            content = Decrypt(content);
            sr.Close();

            if (CheckKey(key, FileName))
            {
                string[] cont_lines = content.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                for (int i = 0; i < cont_lines.Length; i++)
                {
                    if (cont_lines[i].CustomStringContains(key))
                    {
                        cont_lines[i] = key + "| " + value.ToString();
                    }
                }
                content = string.Join(System.Environment.NewLine, cont_lines);
            }
            else
            {
                content = content + System.Environment.NewLine + key + "| " + value.ToString();
            }
            content = Encrypt(content);
            StreamWriter sw = new StreamWriter(Path);
            sw.Write(content);
            sw.Flush();
            sw.Close();
        }
    }

    /// <summary>
    /// Any stored text containing "True" reads as true and anything else as false; SetBool writes
    /// bool.ToString(), that is "True" or "False".
    /// </summary>
    public static bool GetBool(string key, bool default_value = false, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        try
        {
            using (StreamReader reader = new StreamReader(Path))
            {
                string con = reader.ReadToEnd();
                con = Decrypt(con);
                string[] cont_lines = con.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                foreach (string c in cont_lines)
                {
                    if (c.CustomStringContains(key))
                    {
                        int index = c.IndexOf(key);
                        int start = index + key.Length + 1;
                        string value = c.Substring(start);
                        value.Trim();
                        if (value.Contains("True"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return default_value;
    }

    /// <summary>
    /// Same create-or-rewrite steps as SetInt, storing "True" or "False".
    /// </summary>
    public static void SetBool(string key, bool value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            StreamWriter writer = File.CreateText(Path);
            writer.Write(Encrypt(key + "| " + value.ToString()));
            writer.Flush();
            writer.Close();
        }
        else
        {
            string content;

            StreamReader sr = File.OpenText(Path);
            content = sr.ReadToEnd();
            content = Decrypt(content);
            sr.Close();

            if (CheckKey(key, FileName))
            {
                string[] cont_lines = content.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                for (int i = 0; i < cont_lines.Length; i++)
                {
                    if (cont_lines[i].CustomStringContains(key))
                    {
                        cont_lines[i] = key + "| " + value.ToString();
                    }
                }
                content = string.Join(System.Environment.NewLine, cont_lines);
            }
            else
            {
                content = content + System.Environment.NewLine + key + "| " + value.ToString();
            }
            content = Encrypt(content);
            StreamWriter sw = new StreamWriter(Path);
            sw.Write(content);
            sw.Flush();
            sw.Close();
        }
    }

    /// <summary>
    /// Only a missing file returns default_value; if the file exists without key.x or key.y, that
    /// component is 0, so a file with neither entry gives (0, 0).
    /// </summary>
    public static Vector2 GetVector2(string key, Vector2 default_value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        string xKey = key + ".x";
        string yKey = key + ".y";


        // Each GetFloat call opens and decrypts the file again, so reading a Vector2 parses the
        // file twice.
        Vector2 val = new Vector2() { x = GetFloat(xKey, 0, FileName), y = GetFloat(yKey, 0, FileName)};
        return val;
    }

    /// <summary>
    /// Each SetFloat reads and rewrites the whole file, so storing a vector takes two full passes.
    /// </summary>
    public static void SetVector2(string key, Vector2 value, string FileName = "SaveData.dat")
    {
        string xKey = key + ".x";
        string yKey = key + ".y";
       

        SetFloat(xKey, value.x, FileName);
        SetFloat(yKey, value.y, FileName);
    }
    /// <summary>
    /// As with GetVector2, a present file lacking the entries gives zero components, not
    /// default_value.
    /// </summary>
    public static Vector3 GetVector3(string key, Vector3 default_value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        string xKey = key + ".x";
        string yKey = key + ".y";
        string zKey = key + ".z";

        // Three GetFloat calls, one file read each.
        Vector3 val = new Vector3() { x = GetFloat(xKey, 0, FileName), y = GetFloat(yKey, 0, FileName), z = GetFloat(zKey, 0, FileName) };
        return val;
    }

    /// <summary>
    /// Has no file name parameter, so the components always go to the default file.
    /// </summary>
    public static void SetVector3(string key, Vector3 value)
    {
        string xKey = key + ".x";
        string yKey = key + ".y";
        string zKey = key + ".z";

        SetFloat(xKey, value.x);
        SetFloat(yKey, value.y);
        SetFloat(zKey, value.z);
    }

    /// <summary>
    /// A present file lacking these entries gives (0, 0, 0, 0), which is neither default_value nor
    /// the identity rotation.
    /// </summary>
    public static Quaternion GetQuaternion(string key, Quaternion default_value, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return default_value;
        }

        string xKey = key + ".x";
        string yKey = key + ".y";
        string zKey = key + ".z";
        string wKey = key + ".w";

        Quaternion val = new Quaternion(GetFloat(xKey, 0, FileName), GetFloat(yKey, 0, FileName), GetFloat(zKey, 0, FileName), GetFloat(wKey, 0, FileName));
        return val;
    }

    /// <summary>
    /// Four SetFloat calls, so four full read and rewrite passes over the file.
    /// </summary>
    public static void SetQuaternion(string key, Quaternion value, string FileName = "SaveData.dat")
    {
        string xKey = key + ".x";
        string yKey = key + ".y";
        string zKey = key + ".z";
        string wKey = key + ".w";

        SetFloat(xKey, value.x, FileName);
        SetFloat(yKey, value.y, FileName);
        SetFloat(zKey, value.z, FileName);
        SetFloat(wKey, value.w, FileName);
    }

    /// <summary>
    /// Truncates the file to empty text rather than removing it, so File.Exists stays true and
    /// later setters append to it; errors go to Debug.Log.
    /// </summary>
    public static void DeleteAll(string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return;
        }

        try
        {
            using (StreamWriter sw = new StreamWriter(Path))
            {
                string con = string.Empty;
                // Empty text needs no cipher, since Encrypt of an empty string is also empty.
                sw.Write(con);
                sw.Flush();
                sw.Close();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }

    /// <summary>
    /// Drops every line whose key is key itself or key plus .x, .y, .z or .w, so one call clears a
    /// scalar and all components of a vector or quaternion saved under that name. There is no
    /// try/catch, so I/O errors reach the caller.
    /// </summary>
    public static void Delete(string key, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return;
        }

        string content;

        StreamReader sr = File.OpenText(Path);
        content = sr.ReadToEnd();
        content = Decrypt(content);
        sr.Close();

        string xKey = key + ".x";
        string yKey = key + ".y";
        string zKey = key + ".z";
        string wKey = key + ".w";

        string[] cont_lines = content.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        List<string> new_lines = new List<string>();
        for (int i = 0; i < cont_lines.Length; i++)
        {
            // Each line is compared with five keys; lines for other keys, including blank ones,
            // are kept.
            if (!cont_lines[i].CustomStringContains(key) && !cont_lines[i].CustomStringContains(xKey) && !cont_lines[i].CustomStringContains(yKey) && !cont_lines[i].CustomStringContains(zKey) && !cont_lines[i].CustomStringContains(wKey))
            {
                new_lines.Add(cont_lines[i]);
            }
        }
        string[] n_l = new_lines.ToArray();

        // The remaining lines are re-encrypted as one block before the rewrite.
        content = string.Join(System.Environment.NewLine, n_l);

        content = Encrypt(content);
        StreamWriter writer = new StreamWriter(Path);
        writer.Write(content);
        writer.Flush();
        writer.Close();
    }

    /// <summary>
    /// Reads and decrypts the file on its own; returns true when some line's key equals key, and
    /// false for a missing file, no match or a read error.
    /// </summary>
    public static bool CheckKey(string key, string FileName = "SaveData.dat")
    {
        string Path = BasePath + FileName;

        if (!File.Exists(Path))
        {
            return false;
        }

        try
        {
            using (StreamReader reader = new StreamReader(Path))
            {
                string con = reader.ReadToEnd();
                con = Decrypt(con);
                string[] cont_lines = con.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
                foreach (string c in cont_lines)
                {
                    if (c.CustomStringContains(key))
                    {
                        return true;
                    }
                }

            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }

        return false;
    }
    /// <summary>
    /// Encodes as ASCII, so non-ASCII characters become '?', then adds 10 to each byte, wrapping
    /// past 127: 'A' (65) becomes 75, and 120 becomes 10 - (127 - 120) = 3. Every byte stays within
    /// 0..127, so the UTF-8 decode gives one character per byte.
    /// </summary>
    public static string Encrypt(string _string)
    {
        if (!EncryptData)
        {
            return _string;
        }

        System.Text.Encoding tEncoder = System.Text.Encoding.ASCII;
        byte[] tBytes = tEncoder.GetBytes(_string);
        for (int i = 0; i < tBytes.Length; i++)
        {
            // For example, '|' (124) gives 134, which is over 127, so it becomes 10 - 3 = 7.
            int asciiVal = System.Convert.ToInt32(tBytes[i]);
            if (asciiVal + 10 > 127)
            {
                asciiVal = 0 + (10 - (127 - asciiVal));
            }
            else
            {
                asciiVal += 10;
            }
            tBytes[i] = System.Convert.ToByte(asciiVal);
        }
        System.Text.Encoding tEncoding = System.Text.Encoding.UTF8;
        return tEncoding.GetString(tBytes);
    }

    /// <summary>
    /// Reverses Encrypt: a byte under 10 wraps from the top, so 3 becomes 127 - (10 - 3) = 120, and
    /// 75 becomes 65 again.
    /// </summary>
    public static string Decrypt(string _string)
    {
        if (!EncryptData)
        {
            return _string;
        }

        System.Text.Encoding tEncoder = System.Text.Encoding.ASCII;
        byte[] tBytes = tEncoder.GetBytes(_string);
        for (int i = 0; i < tBytes.Length; i++)
        {
            int asciiVal = System.Convert.ToInt32(tBytes[i]);
            if (asciiVal - 10 < 0)
            {
                asciiVal = 127 - (10 - asciiVal);
            }
            else
            {
                asciiVal -= 10;
            }
            tBytes[i] = System.Convert.ToByte(asciiVal);
        }
        System.Text.Encoding tEncoding = System.Text.Encoding.UTF8;
        return tEncoding.GetString(tBytes);
    }

    /// <summary>
    /// An exact test, not a substring search: the text before the first '|' must equal testString,
    /// so "KEY| 1" matches "KEY" but not "KE", and "KEY.x| 2" does not match "KEY".
    /// </summary>
    public static bool CustomStringContains(this string x, string testString)
    {
        string[] ss = { "|" };
        string[] tempStr = x.Split(ss, System.StringSplitOptions.None);
        if (tempStr.Length == 0)
        {
            return false;
        }
        return tempStr[0] == testString;
    }
}

using System.IO;
using System.Text.RegularExpressions;

using EduUtils.Common;

using UnityEngine;

/// <summary>
/// Each key is stored as its own file under persistentDataPath, and the file holds the value
/// Base64-encoded.
/// </summary>
public static class AndroidSecondaryStorage
{
    /// get local path
    /// use one of these: https://docs.unity3d.com/ScriptReference/Application-persistentDataPath.html
    /// @return path to storage on device
    private static string GetStoragePath()
    {
        return Application.persistentDataPath;
    }

    public static void SetKey(string name, string value)
    {
        // Check so key name has alphanumeric chars and aren't empty.
        // Removes whitespaces and replaces it with "_"
        string keyName = name.Trim().Replace(' ', '_');
        // Trim runs before the space swap, so " my key " becomes "my_key". A null name throws in
        // Trim, and an empty or all-space name fails the check.
        if (!IsAlphanumeric(keyName))
        {
            throw new System.FormatException("The key name '" + keyName +
                                             "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        // A validated name cannot contain separators or dots, so the file always lands directly in
        // the storage folder.
        string filePath = Path.Combine(GetStoragePath(), keyName);
        string encodedValue = StringUtils.Base64Encode(value);
        // Only IOException is caught here, so other exceptions reach the caller.
        try
        {
            // Ensure the directory exists; create it if it does not
            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Write to the file
            File.WriteAllText(filePath, encodedValue);
        }
        catch (IOException ioe)
        {
            // Log any file operation errors
            Debug.LogError($"Failed to write file {filePath}: {ioe.Message}");
        }
    }

    public static string GetKey(string name, string defaultValue)
    {
        // Check so key name has alphanumeric chars and aren't empty.
        // Removes whitespaces and replaces it with "_"
        string keyName = name.Trim().Replace(' ', '_');
        if (!IsAlphanumeric(keyName))
        {
            throw new System.FormatException("The key name '" + keyName +
                                             "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        string filePath = Path.Combine(GetStoragePath(), keyName);
        // A missing file, a read error and invalid Base64 all fall back to defaultValue.
        if (File.Exists(filePath))
        {
            try
            {
                return StringUtils.Base64Decode(File.ReadAllText(filePath));
            }
            catch (IOException ioe)
            {
                Debug.LogError($"Failed to read file {filePath}: {ioe.Message}");
            }
            catch (System.FormatException fe)
            {
                Debug.LogError($"Failed to decode Base64 content from {filePath}: {fe.Message}");
            }
        }

        return defaultValue;
    }

    public static bool IsAlphanumeric(string input)
    {
        // Hyphen and underscore are allowed besides letters and digits. The + rejects an empty
        // name.
        string pattern = "^[a-zA-Z0-9_-]+$";
        return Regex.IsMatch(input, pattern);
    }

    public static bool Exists(string name)
    {
        // Check so key name has alphanumeric chars and aren't empty.
        // Removes whitespaces and replaces it with "_"
        string keyName = name.Trim().Replace(' ', '_');
        if (!IsAlphanumeric(keyName))
        {
            throw new System.FormatException("The key name '" + name +
                                             "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        // This reports only that the file exists; it does not check that its content decodes.
        return File.Exists(Path.Combine(GetStoragePath(), keyName));
    }
}

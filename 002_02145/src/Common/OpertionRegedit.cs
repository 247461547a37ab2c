/*
 * Reads and writes Windows registry values, addressed either by hive name, subkey path and value
 * name, or by one combined path string that StringOper splits at "\\" for the hive and then at ","
 * for the subkey and the value name. GetMainKey maps the hive name to a root key. GetRegistry
 * turns every value into text, and GetRegList builds on it to list a whole key. The reading and
 * writing methods catch failures and carry on, while GetRegList lets errors reach the caller.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Common
{
   public class OpertionRegedit
    {
       /// <summary>
       /// 获取注册表中的数据
       /// </summary>
       public string GetRegistry(string mainKey, string subKey, string keyName)
       {
           // This "NONE" is what the caller gets when anything in the try block throws, for
           // example when the subkey is missing (OpenSubKey returns null) or when the value name
           // does not exist.
           string keyValue = "NONE";
            try
            {
                RegistryKey theKey = GetMainKey(mainKey); 
                RegistryKey openSubKey = theKey.OpenSubKey(subKey); 
                RegistryValueKind kind = openSubKey.GetValueKind(keyName);
                if (kind == RegistryValueKind.MultiString)
                {
                    // Every element is followed by "~", so the strings {"a","b"} come back as
                    // "a~b~" with a separator at the end.
                    string[] values = (string[])openSubKey.GetValue(keyName, "none");
                    keyValue = "";
                    foreach (string value in values)
                    {
                        keyValue += value + "~";
                    }
                }
                else
                {
                    // Other kinds are converted with ToString, so a DWORD holding 5 comes back as
                    // "5".
                    keyValue = openSubKey.GetValue(keyName, "none").ToString();
                }
                theKey.Close();
            }
            catch (Exception)
            {
            }
            return keyValue;

        }

         /// <summary>
         /// 根据完全的注册表路径获取注册表中的数据
         /// </summary>
       public string GetRegistry(string fullPathKey)
       {
           // Uses the same split as SetRegistry(string, string), so one path string works for both
           // reading and writing.
           string mainKey = StringOper.GetLeftStr(fullPathKey, "\\");
           string fullKey = StringOper.GetRightStr(fullPathKey, "\\");
           string subKey = StringOper.GetLeftStr(fullKey, ",");
           string keyName = StringOper.GetRightStr(fullKey, ",");
           return GetRegistry(mainKey, subKey, keyName);
       }
       /// <summary>
         /// 根据主项和小项的注册表路径，取得其中所有值名及其数据。
       /// </summary>
     public List<string> GetRegList(string mainKey, string subKey)
      {
          List<string> regList = new List<string>();
          // This method has no try block, so exceptions thrown while opening the key or listing
          // its names reach the caller. Only a missing subkey gives an empty list.
          RegistryKey tmpRegKey = GetMainKey(mainKey);
          RegistryKey openSubKey = tmpRegKey.OpenSubKey(subKey);
          if (openSubKey == null)
          {
              return regList;
          }
          string[] mySubRegList = openSubKey.GetValueNames();
          foreach (string mySubReg in mySubRegList)
          {
              // Each value is read again through GetRegistry, so an unreadable value still shows
              // up, as "name|NONE".
              string mySubValue = GetRegistry(mainKey, subKey, mySubReg);
              regList.Add( mySubReg + "|" + mySubValue);
          }
          return regList;
       }

       /// <summary>
       /// 设置注册表中的数据
       /// </summary>
       /// <param name="mainKey">注册表中的主项</param>
       /// <param name="subKey">注册表中的小项</param>
       /// <param name="keyName">注册项中的键名</param>
       /// <param name="value">注册项的值</param>
       public void SetRegistry(string mainKey, string subKey, string keyName, string value)
       {
           try
           {
               RegistryKey theKey = GetMainKey(mainKey);
               // CreateSubKey opens the subkey if it exists and creates it otherwise, so writing
               // to a new path does not fail.
               RegistryKey createdKey = theKey.CreateSubKey(subKey); 
               // The value is always stored as a plain string, whatever kind it had before.
               createdKey.SetValue(keyName, value, RegistryValueKind.String); 
               theKey.Close();
           }
           catch (Exception)
           {
           }
      }

       public void SetRegistry(string fullPathKey,string value)
       {
           string mainKey = StringOper.GetLeftStr(fullPathKey, "\\");
           string fullKey = StringOper.GetRightStr(fullPathKey, "\\");
           string subKey = StringOper.GetLeftStr(fullKey, ",");
           string keyName = StringOper.GetRightStr(fullKey, ",");
           SetRegistry(mainKey, subKey, keyName, value);
       }

       /// <summary>
       /// 根据主项的名字取得主项
       /// </summary>
       private RegistryKey GetMainKey(string mainKey)
       {
           // The default branch also catches "HKEY_LOCAL_MACHINE" itself, so a misspelt hive name
           // quietly targets the local machine.
           RegistryKey theKey = null;
           switch (mainKey)
           {
               case "HKEY_CLASSES_ROOT": theKey = Registry.ClassesRoot;
                   break;
               case "HKEY_CURRENT_USER": theKey = Registry.CurrentUser;
                   break;
               case "HKEY_USERS": theKey = Registry.Users;
                   break;
               case "HKEY_CURRENT_CONFIG": theKey = Registry.CurrentConfig;
                   break;
               default: theKey = Registry.LocalMachine;
                   break;
           }
           return theKey;
       }




    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FilesHelper
{
    /// <summary>
    /// INI 文件读写（托管实现）。格式：[节] 与 键=值，以 ; 或 # 开头的行为注释；节名与键名不分大小写
    /// </summary>
    public class IniFileHelper
    {
        #region 成员
        /// <summary>
        /// 读写同一文件时加锁
        /// </summary>
        private static readonly object m_IniLock = new object();
        #endregion

        /// <summary>
        /// 读取全部节名，文件不存在时返回 null
        /// </summary>
        public static string[] INIGetAllSectionNames(string iniFile)
        {
            lock (m_IniLock)
            {
                if (!File.Exists(iniFile))
                {
                    return null;
                }
                List<string> sections = new List<string>();
                foreach (string line in File.ReadAllLines(iniFile, Encoding.UTF8))
                {
                    string name;
                    if (IsSection(line, out name) && !sections.Exists(s => s.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    {
                        sections.Add(name);
                    }
                }
                return sections.ToArray();
            }
        }

        /// <summary>
        /// 读取值，没有文件、节或键时返回空字符串
        /// </summary>
        public static string IniReadValue(string iniFile, string section, string key)
        {
            lock (m_IniLock)
            {
                if (!File.Exists(iniFile))
                {
                    return "";
                }
                string[] lines = File.ReadAllLines(iniFile, Encoding.UTF8);
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    return "";
                }
                for (int i = start + 1; i < lines.Length; i++)
                {
                    string name, value;
                    if (IsSection(lines[i], out name))
                    {
                        break;
                    }
                    if (IsKey(lines[i], out name, out value) && name.Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        return value;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// 写入值，文件、节或键不存在时新建
        /// </summary>
        public static void IniWriteValue(string iniFile, string section, string key, string value)
        {
            lock (m_IniLock)
            {
                List<string> lines = File.Exists(iniFile) ? new List<string>(File.ReadAllLines(iniFile, Encoding.UTF8)) : new List<string>();
                string entry = key + "=" + (value == null ? "" : value);
                int start = FindSection(lines.ToArray(), section);
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(entry);
                }
                else
                {
                    // 找到键就替换，否则加在本节最后一个非空行之后
                    int insertAt = start + 1;
                    bool isWrite = false;
                    for (int i = start + 1; i < lines.Count; i++)
                    {
                        string name, oldValue;
                        if (IsSection(lines[i], out name))
                        {
                            break;
                        }
                        if (IsKey(lines[i], out name, out oldValue) && name.Equals(key, StringComparison.OrdinalIgnoreCase))
                        {
                            lines[i] = entry;
                            isWrite = true;
                            break;
                        }
                        if (lines[i].Trim().Length > 0)
                        {
                            insertAt = i + 1;
                        }
                    }
                    if (!isWrite)
                    {
                        lines.Insert(insertAt, entry);
                    }
                }
                File.WriteAllLines(iniFile, lines.ToArray(), new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// 节所在行，没有时返回 -1
        /// </summary>
        private static int FindSection(string[] lines, string section)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                string name;
                if (IsSection(lines[i], out name) && name.Equals(section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 是否节名行 [name]
        /// </summary>
        private static bool IsSection(string line, out string name)
        {
            string tmp = line.Trim();
            if (tmp.Length >= 2 && tmp[0] == '[' && tmp[tmp.Length - 1] == ']')
            {
                name = tmp.Substring(1, tmp.Length - 2).Trim();
                return true;
            }
            name = null;
            return false;
        }

        /// <summary>
        /// 是否键值行 key=value
        /// </summary>
        private static bool IsKey(string line, out string key, out string value)
        {
            key = null;
            value = null;
            string tmp = line.Trim();
            if (tmp.Length == 0 || tmp[0] == ';' || tmp[0] == '#')
            {
                return false;
            }
            int index = tmp.IndexOf('=');
            if (index <= 0)
            {
                return false;
            }
            key = tmp.Substring(0, index).Trim();
            value = tmp.Substring(index + 1).Trim();
            return true;
        }
    }
}

/*
 * Loads every TextAsset in the Resources folder CSVConfigs into a static dictionary keyed by asset
 * name. It then hands out either the raw text or comma-split rows, and writes enemy-wave lists
 * back out as CSV. Each constructor call clears and refills the shared dictionary, so GetRows
 * reloads the whole folder on every call before it looks up its key. Text is split only on '\n'
 * and ',', so a comma inside a field splits it like any other.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVHelper
{

    ///读取
    public static Dictionary<string, string> csvStrList = new Dictionary<string, string>();
    public List<string> vtData = new List<string>();

    public CSVHelper()
    {
        // Clearing first lets repeated construction add the same names again without duplicate-key
        // exceptions.
        csvStrList.Clear();
        Inistialize();
    }




    #region 初始化载入
    void Inistialize()
    {
        //加载资源下所有的配置文件，存入字典队列
        object[] assets = Resources.LoadAll(@"CSVConfigs");
        for (int i = 0; i < assets.Length; i++)
        {
            TextAsset _item = assets[i] as TextAsset;
            if (_item)
            {
                // Empty assets are skipped, so GetStrList later reports them as missing.
                if (!string.IsNullOrEmpty(_item.text))
                {
                    csvStrList.Add(_item.name, _item.text);
                }

            }
            else
            {
                // Reached for any loaded object that is not a TextAsset.
                Debug.LogError("Does not exist CSV File");
            }
        }
    }
    #endregion

    #region (没用到的方法)
    public string GetStrList(string key)
    {
        // GetRows calls this. For an unknown key it logs and returns an empty string, which splits
        // into a single line that GetRows skips as the header, so the result is an empty list.
        if (csvStrList.ContainsKey(key))
        {
            return csvStrList[key];
        }
        else
        {
            Debug.LogError("Does not exist " + key + "!");
            return string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// The data rows of a config table, split at the commas; the header line and blank lines are
    /// skipped.
    /// </summary>
    public static List<string[]> GetRows(string key)
    {
        List<string[]> rows = new List<string[]>();
        string[] lines = new CSVHelper().GetStrList(key).Split('\n');
        // Starting at 1 drops the header line, and Trim also strips a trailing '\r' from Windows
        // line endings. Example: "id,name\n1,a\n\n2,b" gives rows ["1","a"] and ["2","b"].
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() != string.Empty)
                rows.Add(lines[i].Trim().Split(','));
        }
        return rows;
    }

    //将配置文件或保存的文件中的“/p”改为“\n”,用于实现文本换行
    public static string Change_p2_n(string str)
    {
        // Replaces the literal two-character sequence "/p"; for example "a/pb" becomes "a", a
        // newline, then "b".
        if (str.Contains(@"/p"))
        {
            str = str.Replace(@"/p", "\n");
        }
        return str;
    }




    public static void SaveCSV(List<EnemyWave> list, string path)
    {
        System.IO.FileInfo t = new System.IO.FileInfo(path);
        if (!t.Directory.Exists)
        {
            t.Directory.Create();
        }
        // FileInfo.Delete does nothing when the file is absent, so CreateNew below succeeds
        // whether or not an old file existed.
        t.Delete();
        System.IO.FileStream s = new System.IO.FileStream(path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);
        System.IO.StreamWriter sw = new System.IO.StreamWriter(s, System.Text.Encoding.UTF8);
        string tempStr = string.Empty;


        for (int i = 0; i < list.Count; i++)
        {
            // Each wave becomes one line of five fields ending in a constant 0; no header line is
            // written.
            tempStr = list[i].wave + "," + list[i].PopIndex + "," + list[i].PopPos + "," + list[i].PopTime + ",0";
            sw.WriteLine(tempStr);
        }


        // Closing the writer flushes the buffered UTF-8 text before the underlying stream is
        // closed.
        sw.Close();
        s.Close();
    }



}

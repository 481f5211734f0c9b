/*
 * Loads a CSV file into an array of a given type by reflection: the first line names public
 * fields, and each later line becomes a new instance whose cells are converted by field type.
 * AddNewDataLine splits a line at commas but rejoins cells that a quote opened, using the
 * quote-count helpers, and GetHandleData strips outer quotes and turns doubled quotes into one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Reflection;

public class CSVReader
{
	public static Array GetObects(Type t, string fileName)
	{
		// Only a missing file gives null here. An existing empty file passes and yields an empty
		// array.
		string csvStr = LoadCsvFile(fileName);
		if (csvStr == null)
		{
			Debug.LogError(fileName+" File is empty!");
			return null;
		}
		
		// Lines split on newline only; the Trim applied to each line later removes a trailing
		// carriage return. The header is excluded, so one header and three rows give an array of
		// three.
		string[] lineArray = csvStr.Trim().Split('\n');
		Array array = Array.CreateInstance(t, lineArray.Length - 1);
		string[] keyArray  = AddNewDataLine(lineArray[0].Trim());
		FieldInfo[] fields = new FieldInfo[keyArray.Length];
		for (int i = 0; i < keyArray.Length; i++)
		{
			// GetField finds public fields only. A header with no match leaves a null slot, and
			// that column is skipped in every row.
			fields[i] = t.GetField(keyArray[i].Trim());
			if (fields[i] == null) Debug.Log(keyArray[i].Trim() + " no such field!");
		}

		for (int i = 1; i < lineArray.Length; ++i)
		{
			keyArray = AddNewDataLine(lineArray[i].Trim());
			array.SetValue(t.Assembly.CreateInstance(t.FullName), i-1);
			// A row with fewer cells than the header leaves the remaining fields at their
			// defaults; cells past the header are skipped.
			for (int k = 0; k < keyArray.Length && k < fields.Length; k++)
			{
				if (fields[k] != null) SetValue(fields[k],array.GetValue(i-1),keyArray[k].Trim());
			}
		}
		
		return array;
	}
	/// <summary>
	/// Parses "1,2,3" into 1, 2 and 3. An empty piece, as in "1,,3", makes int.Parse throw.
	/// </summary>
	public static int[] StringToInts(String str)
	{
		string[] val = str.Trim().Split(',');
		int[] ints = new int[val.Length];
		for (int i=0;i<val.Length;i++)
			ints[i] = int.Parse(val[i]);
		return ints;			
    }
    public static float[] StringToFloats(String str)
    {
		string[] val = str.Trim().Split(',');
		float[] floats = new float[val.Length];
		for (int i=0;i<val.Length;i++)
			floats[i] = float.Parse(val[i]);
		return floats;			
    }
    /// <summary>
    /// An empty cell gives 0 for int and float and null for the array types, while a string field
    /// takes the cell as is. Any other field type is only logged and keeps its default.
    /// </summary>
    public static void SetValue(FieldInfo f, System.Object ob, string value)
    {
        if (f.FieldType == typeof(int))
        {
            if (string.IsNullOrEmpty(value))
            {
                f.SetValue(ob, 0);
            }
            else
                f.SetValue(ob, int.Parse(value));
        }
        else if (f.FieldType == typeof(float))
        {
            if (string.IsNullOrEmpty(value))
            {
                f.SetValue(ob, (float)0);
            }
            else
                f.SetValue(ob, float.Parse(value));
        }
        else if (f.FieldType == typeof(int[]))
        {
            if (string.IsNullOrEmpty(value))
            {
                f.SetValue(ob, null);
            }
            else
                f.SetValue(ob, StringToInts(value));
        }
        else if (f.FieldType == typeof(float[]))
        {
            if (string.IsNullOrEmpty(value))
            {
                f.SetValue(ob, null);
            }
            else
                f.SetValue(ob, StringToFloats(value));
        }
        else if (f.FieldType == typeof(string))
        {
            f.SetValue(ob, value);
        }
        else
            Debug.LogError("Unkown type : " + f.FieldType.ToString());
    }
	static string LoadCsvFile(string fileName)
	{
		if( !File.Exists(fileName) )
		{
			Debug.LogError("csv not exists : "+fileName);
			return null;
		}
		StreamReader fileStream = new StreamReader(fileName);
		string _fileStr = fileStream.ReadToEnd();
		fileStream.Close();
		return _fileStr;
	}
	/// <summary>
	/// Example: a,"b,c",d splits into a, "b, c" and d. "b opens with one quote but does not close
	/// with one, so it starts a continuation; c" closes it, and the joined "b,c" yields b,c. A line
	/// that ends inside an open quote throws.
	/// </summary>
	public static string[] AddNewDataLine(string newDataLine)
	{
		ArrayList resultList = new ArrayList();
		string[] fileData = newDataLine.Split(',');
		bool ifContinued = false;
		string conCatStr = string.Empty;
		for (int i = 0; i < fileData.Length; i++)
		{
			if (ifContinued)
			{
				conCatStr += "," + fileData[i];
				if (IfOddEndQuota(fileData[i]))
				{
					resultList.Add(GetHandleData(conCatStr));
					ifContinued = false;
				}
				else
				{

				}
			}
			else
			{
				if (IfOddStartQuota(fileData[i]))
				{
					// A cell whose opening and closing quote runs are odd, which is longer than
					// two characters and holds an even quote count is complete, as "x". A lone
					// quote opens a continuation instead.
					if (IfOddEndQuota(fileData[i])&& fileData[i].Length>2 && !(IfOddQuota(fileData[i])))
					{
						resultList.Add(GetHandleData(fileData[i]));
						ifContinued = false;
					}
					else
					{
						ifContinued = true;
						conCatStr = fileData[i];

					}
				}
				else
				{
					resultList.Add(GetHandleData(fileData[i]));
				}
			}
		}
		if (ifContinued)
		{
			throw new Exception("数据格式有问题");
		}
		
		return (string[])resultList.ToArray(typeof(string));
	}
	/// <summary>
	/// Counts only the trailing run of quotes: x"" gives false, x""" gives true, and an empty
	/// string gives false.
	/// </summary>
	public static bool IfOddEndQuota(string dataCell)
	{
		int quotaNumber = 0;
		for (int i = dataCell.Length - 1; i >= 0; i--)
		{
			if (dataCell[i] == '"')
			{
				quotaNumber++;
			}
			else
			{
				break;
			}
		}
		bool resultT = false;
		if ((quotaNumber % 2) == 1)
		{
			resultT = true;
		}
		return resultT;
	}
	public static bool IfOddStartQuota(string dataCell)
	{
		int quotaNumber = 0;
		for (int i = 0; i < dataCell.Length; i++)
		{
			if (dataCell[i] == '"')
			{
				quotaNumber++;
			}
			else
			{
				break;
			}
		}
		bool resultT = false;
		if ((quotaNumber % 2) == 1)
		{
			resultT = true;
		}
		return resultT;
	}
	public static bool IfOddQuota(string dataLine)
	{
		int quotaNumber = 0;
		for (int i = 0; i < dataLine.Length; i++)
		{
			if (dataLine[i] == '"')
			{
				quotaNumber++;
			}
		}
		bool resultT = false;
		if ((quotaNumber % 2) == 1)
		{
			resultT = true;
		}
		return resultT;
	}
	/// <summary>
	/// "a""b" becomes a"b. A cell that opens with an odd quote run but does not close with one
	/// throws.
	/// </summary>
	public static string GetHandleData(string fileCellData)
	{
		if (fileCellData == string.Empty)
			return string.Empty;
		if (IfOddStartQuota(fileCellData))
		{
			if (IfOddEndQuota(fileCellData))
			{
				return (fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\""));
			}
			else
			{
				throw new Exception("数据引号无法匹配" + fileCellData);
			}
		}
		else
		{
			// Text that starts with an even run of quotes also loses its first and last character:
			// ""x"" becomes "x", and "" becomes empty.
			if (fileCellData.Length >= 2 && fileCellData[0] == '"')
			{
				fileCellData = fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\"");
			}
			return fileCellData;
		}

	}

	public class MissionCar
	{
		public int id;
		public int[] intar;
		public float[] floatar;
	}
}

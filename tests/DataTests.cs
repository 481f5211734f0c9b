// The data layer: the 14 tables, CSVReader and the save.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

/// <summary>
/// Checks the data layer against files written to disk. A table that TaskData refuses gives null,
/// quoted CSV cells keep their commas, and empty or surplus cells fall back to defaults. A save
/// holding another type throws on load until a fresh Save replaces it.
/// </summary>
public class DataTests
{
	[Fact]
	public void RefusedTableGivesNull()
	{
		string dir = Path.Combine(Path.GetTempPath(), "csv-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "csv"));
		File.WriteAllText(Path.Combine(dir, "Assets", "csv", "task.csv"), "pic,progress,price,multiplyScore,chest\n4,0,10,1,0\n");
		string before = Directory.GetCurrentDirectory();
		try
		{
			// The table sits under Assets/csv in a new temporary directory that is made current,
			// so LoadData reads this file. The finally block restores the previous directory
			// before deleting the temporary one.
			Directory.SetCurrentDirectory(dir);
			Assert.Null(TaskData.LoadData());
		}
		finally { Directory.SetCurrentDirectory(before); Directory.Delete(dir, true); }
	}

	[Fact]
	public void QuotedCellsKeepTheirCommas()
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "scene,mode,basicSpeed\r\n1,\"1,20,300\",\"7\"\r\n");
		try
		{
			MissionData[] rows = (MissionData[])CSVReader.GetObects(typeof(MissionData), file);
			Assert.Single(rows);
			Assert.Equal(new[] { 1, 20, 300 }, rows[0].mode);
			Assert.Equal(7f, rows[0].basicSpeed);
			// A nested type, an empty quoted cell and a trailing comma past the header.
			File.WriteAllText(file, "id,intar,floatar\n\"\",\"1,2\",,\n");
			CSVReader.MissionCar car = ((CSVReader.MissionCar[])CSVReader.GetObects(typeof(CSVReader.MissionCar), file))[0];
			// The empty quoted id gives 0, and the empty floatar cell gives null rather than an
			// empty array. The fourth cell, which has no header, is ignored.
			Assert.Equal(0, car.id);
			Assert.Equal(new[] { 1, 2 }, car.intar);
			Assert.Null(car.floatar);
		}
		finally { File.Delete(file); }
	}

	[Serializable] class Other { public int coin = 1; }

	[Fact]
	public void SaveNamingAnotherTypeIsRefused()
	{
		using (Play play = new Play())
		{
			// A BinaryFormatter object of an unrelated type is written where the save file lives,
			// at persistentDataPath joined with FILE_NAME.
			using (FileStream f = File.Create(UnityEngine.Application.persistentDataPath + DataHelper.FILE_NAME))
				new BinaryFormatter().Serialize(f, new Other());
			Assert.Throws<SerializationException>(() => DataHelper.Load());
			// Saving overwrites that foreign file, after which Load returns the game's own data.
			DataHelper.Save();
			Assert.NotNull(DataHelper.Load());
		}
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;
public class Scratch
{
	[Fact]
	public void S()
	{
		using (Play p = RunTests.Level(2))
		{
			string o = p.Log + p.Screen();
			o += p.Do("wait 3") + p.Screen();
			o += p.Do("wait 3") + p.Screen();
			File.WriteAllText("/tmp/scratch.txt", o);
		}
	}
}

/*
 * Splits CSV text into a column-by-row string grid, with a regex applied to each line, and can log
 * such a grid with cells separated by '|'.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;

public class CSVReader : MonoBehaviour {

	public static void DebugOutputGrid(string[,] grid)
	{
		string textOutput = "";
		// SplitCsvGrid allocates one extra slot in each dimension, so GetUpperBound equals the
		// filled width and line count and these loops visit exactly the filled cells.
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				
				textOutput += grid[x,y];
				textOutput += "|";
			}
			textOutput += "\n";
		}
		Debug.Log(textOutput);
	}

	public static string[,] SplitCsvGrid(string csvText)
	{
		string[] lines = csvText.Split("\n"[0]);
		
		// finds the max width of row
		int width = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			string[] row = SplitCsvLine( lines[i] );
			width = Mathf.Max(width, row.Length);
		}
		
		// creates new 2D string grid to output to
		string[,] outputGrid = new string[width + 1, lines.Length + 1];
		for (int y = 0; y < lines.Length; y++)
		{
			string[] row = SplitCsvLine(lines[y]);
			for (int x = 0; x < row.Length; x++) 
			{
				outputGrid[x,y] = row[x];
				
				// replaces "" with " in the output
				outputGrid[x,y] = outputGrid[x,y].Replace("\"\"", "\"");
			}
		}
		return outputGrid;		
	}
	
	public static string[] SplitCsvLine(string line)
	{
		// Each match is an empty field before a comma or line break, a quoted field (quotes
		// stripped, doubled quotes kept for the later replace), or an unquoted run, followed by an
		// optional comma.
		return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
			@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
			System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
		        select m.Groups[1].Value).ToArray();
	}
}

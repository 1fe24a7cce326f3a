/*
 * Joins the array's elements with the delimiter between them and none after the last; an empty
 * array yields an empty string.
 */
using System.Text;

public static class StringExtensions
{
    public static string ToFormattedString<T>(this T[] arr, string delimiter) {
		StringBuilder sb = new StringBuilder();
		if(arr.Length == 0) {
			return sb.ToString();
		}
        for(int i = 0; i < arr.Length - 1; i++) {
			sb.Append(arr[i].ToString() + delimiter);
		}
		sb.Append(arr[arr.Length - 1]);
		return sb.ToString();
	}
}

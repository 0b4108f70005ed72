using System;
using System.Text;
using System.Text.RegularExpressions;
namespace System
{
 public static class StringTools
 {
  /// <summary>
  /// A separator is added after every element, the last one too: {"a","b"} with ',' gives "a,b,".
  /// An empty array gives "".
  /// </summary>
  public static string Merge(this string[] TabString, char separator)
  {
   //On initialise la variable de la chaine.
   StringBuilder chaine = new StringBuilder();
	for(int i = 0; i < TabString.Length; i++)
    {
    //On insere le caractère spécifié par l'utilisateur.
	chaine.Append(TabString[i] + separator.ToString());
	}
	return chaine.ToString();
	}

	/// <summary>
	/// Like the char overload, this leaves a trailing separator.
	/// </summary>
	public static string Merge(this string[] TabString, string separator)
	{
	StringBuilder chaine = new StringBuilder();
	for(int i = 0; i < TabString.Length; i++)
	{
    //On insere la chaine spécifé par l'utilisateur.
	chaine.Append(TabString[i] + separator);
	}
	return chaine.ToString();
	}

	/// <summary>
	/// The elements from startIndex on, joined by the separator: {"a","b","c"} from 1 gives "b c".
	/// </summary>
	public static string Merge(this string[] TabString, string separator, int startIndex)
	{
	return string.Join(separator, TabString, startIndex, Math.Max(TabString.Length - startIndex, 0));
	}

	/// <summary>
	/// An empty string returns false, because \s+ needs at least one character.
	/// </summary>
	public static bool ContainsOnlySpaces(this string str)
	{
	//Cette regex gère les espaces mais aussi les tabs et plus...
	Regex SP = new Regex(@"^(\s+)$");
	if(SP.IsMatch(str) == true)
	{
	return true;
	}
	return false;
	}

	/// <summary>
	/// Only exact empty strings are dropped. Null and whitespace entries stay, and order is kept.
	/// </summary>
	public static string[] DeleteEmptyCells(this string[] ArrayOfString)
	{
	System.Collections.ArrayList CleanString = new System.Collections.ArrayList();
	foreach(string S in ArrayOfString)
	{
	 if(S != String.Empty)
	 {
	  //Ajout des chaines correctes a une nouvelle collection.
	  CleanString.Add(S);
	 }
	}
	//On retourne un tableau de la sorte.
	return CleanString.ToArray(typeof(string)) as string[];
	}

	/// <summary>
	/// Ordinal, case-sensitive comparison, one character at a time.
	/// </summary>
	public static int CountChars(this string obj, char value)
	{
		    int count = 0;

		    for (int i = 0; i < obj.Length; i++)
		    {
			       if (obj[i] == value)
			       {
				          count++;
			       }
		    }
		    return count;
	}
 }
}

using UnityEngine;
namespace Lean
{
	/// <summary>This attribute allows you to specify that this field is a language name.</summary>
	public class LeanLanguageNameAttribute : PropertyAttribute
	{
	}
}

/*
 * Project-relative asset folder paths. Every entry except the template path ends in a slash, so
 * file names can be appended directly.
 */
using UnityEngine;

public static class DirectoryPath
{
	public const string TOP_RESOURCES = "Assets/Resources/";
	public const string TOP_RESOURCES_NO_BUILD = "Assets/Resources_NoBuild/";
	public const string TEMPLATE_SCRIPT_DIRECTORY_PATH = "Assets/Editor/Template/Templates";
	public const string CONSTANTS = "Assets/Scripts/Constants/";
	public const string AUTO_CREATING_CONSTANTS = "Assets/Scripts/Constants/AutoCreating/";
}

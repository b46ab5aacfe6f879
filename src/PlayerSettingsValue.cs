/*
 * Bundle identifier, version string and product name kept as compile-time constants.
 */
using UnityEngine;

public static class PlayerSettingsValue
{
	public const string BUNDLE_IDENTIFIER = "jp.torlalix.ImpossibleKart";
	public const string BUNDLE_VERSION = "1.0.0";
	public const string PRODUCT_NAME = "ImpossibleKart";
}

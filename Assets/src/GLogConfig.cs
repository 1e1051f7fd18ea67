using System;

/// <summary>
/// Settings object handed to GLog.config.
/// </summary>
[Serializable]
public class GLogConfig
{
}

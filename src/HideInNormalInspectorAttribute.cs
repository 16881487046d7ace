using System;

/// <summary>
/// 在普通检视面板中隐藏字段
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HideInNormalInspectorAttribute : Attribute
{
}

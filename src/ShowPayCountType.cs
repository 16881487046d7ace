/*
 * Display modes for a pay count; 默认 is 0 and is the default value.
 */
using UnityEngine;

public enum ShowPayCountType
{
    默认,
    减小,
    消失
}

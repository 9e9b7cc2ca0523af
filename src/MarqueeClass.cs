/*
 * Holds one marquee line: its text and how many times it should scroll across.
 */
using UnityEngine;

public class MarqueeClass
{
    public string content;
    public int count;
}

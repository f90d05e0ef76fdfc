/*
 * Marker exception: OnError handlers check for it to show the max-limit message.
 */
using System;

public class MaxLimitReachedException : Exception
{
	public MaxLimitReachedException()
	{
	}
}

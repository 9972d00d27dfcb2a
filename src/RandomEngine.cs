/*
 * Derives repeatable integers by mixing a key and two bounds with XOR, multiplication by fixed
 * constants and 16-bit rotations in unsigned 32-bit arithmetic; equal inputs always give equal
 * outputs.
 */
using UnityEngine;

public static class RandomEngine
{
	static public int Range(int x, int y, int key)
	{
		uint hash = (uint)key;

		hash ^= (uint)x;
		hash *= 0x51d7348d;
		hash ^= 0x85dbdda2;
		hash = ((hash << 16) | (hash >> 16));
		hash *= 0x7588f287;
		hash ^= (uint)y;
		hash *= 0x487a5559;
		hash ^= 0x64887219;
		hash = ((hash << 16) | (hash >> 16));
		hash *= 0x63288691;

		// For y > x, the result is x plus the hash modulo y - x, which lies within [x, y); y equal
		// to x throws DivideByZeroException.
		int range = y - x;
		return (int)(hash % range) + x;
	}

	static public int Range(int x, int y, int key, int range)
	{
		uint hash = (uint)key;

		hash ^= (uint)x;
		hash *= 0x51d7348d;
		hash ^= 0x85dbdda2;
		hash = ((hash << 16) | (hash >> 16));
		hash *= 0x7588f287;
		hash ^= (uint)y;
		hash *= 0x487a5559;
		hash ^= 0x64887219;
		hash = ((hash << 16) | (hash >> 16));
		hash *= 0x63288691;

		return (int)(hash % range);
	}

	static public int TransformValue(int value)
	{
		uint key = (uint)value;
		key *= 0x51d7348d;
		key ^= 0x85dbdda2;
		key = ((key << 16) | (key >> 16));
		key *= 0x7588f287;

		return (int)key;
	}
}

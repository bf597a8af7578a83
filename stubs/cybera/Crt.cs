// Stand-in for the C runtime the bridge calls: operator new / new[] / delete, malloc, wcscpy_s, the
// managed-code atexit (_atexit_m), and the two STL helpers (_Vswap, _Destroy) behind the 24-byte value
// types. Memory comes from the process heap (Marshal.AllocHGlobal).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
	/// <summary>operator new: a zeroed block, so a fresh native block reads as empty.</summary>
	internal static void* @new(uint size)
	{
		void* p = (void*)Marshal.AllocHGlobal((IntPtr)Math.Max(size, 1u));
		ZeroBlock(p, size);
		return p;
	}

	/// <summary>memset(p, 0, size).</summary>
	internal static void ZeroBlock(void* p, uint size)
	{
		for (uint i = 0; i < size; i++)
			((byte*)p)[i] = 0;
	}

	/// <summary>operator new[] (paired with delete).</summary>
	internal static void* NewArray(uint size)
	{
		return @new(size);
	}

	/// <summary>operator delete; null is allowed.</summary>
	internal static void delete(void* p)
	{
		if (p != null)
			Marshal.FreeHGlobal((IntPtr)p);
	}

	internal static void* malloc(uint size)
	{
		return (void*)Marshal.AllocHGlobal((IntPtr)Math.Max(size, 1u));
	}

	/// <summary>
	/// Copies src with its terminator into dest of size characters. Returns 0, EINVAL (22) for a null
	/// or empty dest or a null src, ERANGE (34) when src does not fit; on an error dest is left empty.
	/// </summary>
	internal static int wcscpy_s(char* dest, uint size, char* src)
	{
		if (dest == null || size == 0)
			return 22;
		if (src != null)
		{
			for (uint i = 0; i < size; i++)
			{
				if ((dest[i] = src[i]) == '\0')
					return 0;
			}
		}
		*dest = '\0';
		return src == null ? 22 : 34;
	}

	static readonly List<IntPtr> s_atExit = new List<IntPtr>();

	/// <summary>Registers an exit handler; the handlers run once, last registered first, when the process (or a non-default AppDomain) ends.</summary>
	internal static int _atexit_m(delegate*<void> pfn)
	{
		lock (s_atExit)
		{
			if (s_atExit.Count == 0)
			{
				AppDomain.CurrentDomain.ProcessExit -= RunAtExit;
				AppDomain.CurrentDomain.ProcessExit += RunAtExit;
				AppDomain.CurrentDomain.DomainUnload -= RunAtExit;
				AppDomain.CurrentDomain.DomainUnload += RunAtExit;
			}
			s_atExit.Add((IntPtr)pfn);
		}
		return 0;
	}

	static void RunAtExit(object sender, EventArgs e)
	{
		while (true)
		{
			IntPtr pfn;
			lock (s_atExit)
			{
				if (s_atExit.Count == 0)
					return;
				pfn = s_atExit[s_atExit.Count - 1];
				s_atExit.RemoveAt(s_atExit.Count - 1);
			}
			((delegate*<void>)pfn)();
		}
	}

	static void Swap24(byte* a, byte* b)
	{
		for (int i = 0; i < 24; i++)
		{
			byte t = a[i];
			a[i] = b[i];
			b[i] = t;
		}
	}

	/// <summary>std::swap of two 24-byte records.</summary>
	internal static void _Vswap(CDevPropInfo* left, CDevPropInfo* right)
	{
		Swap24((byte*)left, (byte*)right);
	}

	internal static void _Vswap(CMFCRestoredTabInfo* left, CMFCRestoredTabInfo* right)
	{
		Swap24((byte*)left, (byte*)right);
	}

	/// <summary>Runs ~CMFCRestoredTabInfo: releases the tab text, the CString at offset 0.</summary>
	internal static void _Destroy(CMFCRestoredTabInfo* item)
	{
		CString_Destruct((ATL.CString*)item);
	}
}

using UnityEngine;

namespace Broadcast
{
	/// <summary>
	/// 使用delegate取代event，数据区分普通delegate
	/// </summary>
	public delegate void Callback();
	/// <summary>
	/// Generic overloads share one name and differ only by argument count.
	/// </summary>
	public delegate void Callback<T>(T arg1);
	public delegate void Callback<T, U>(T arg1, U arg2);
	public delegate void Callback<T, U, W>(T arg1, U arg2, W arg3);
}//end of namespace Broadcast

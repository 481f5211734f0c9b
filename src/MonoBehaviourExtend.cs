using UnityEngine;

public static class MonoBehaviourExtend 
{
	/// <summary>
	/// 获取组件， 如果没有对象则自动添加
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="child"></param>
	/// <returns></returns>
    public static T GetOrAddComponent<T>(this Component child) where T : Component
    {
		T result = child.GetComponent<T>();
		if (result == null)
		{
			result = child.gameObject.AddComponent<T>();
		}
		return result;
    }



}

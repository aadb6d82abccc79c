using System;

// Marks a static method that builds the scene of that name.
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
	public string Name;

	public SceneAttribute(string name)
	{
		Name = name;
	}
}

// Marks a static method that registers assets under their Resources paths at the start.
[AttributeUsage(AttributeTargets.Method)]
public class AssetsAttribute : Attribute
{
}

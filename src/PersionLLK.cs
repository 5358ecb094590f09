/*
 * A plain holder pairing a name with an age, set through its constructor.
 */
using UnityEngine;

public class PersionLLK
{
	public string name;
	public int age;
	public PersionLLK(string name,int age)
	{
		this.name = name;
		this.age = age;
	}
}

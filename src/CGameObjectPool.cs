/*
 * Pool of factory-made objects held in a stack: the constructor creates count of them, pop creates
 * another count when the stack is empty, and push returns one with no cap or duplicate check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class CGameObjectPool<T> where T : class {
	public delegate T Func ();
	
	short count;
	Func create_fn;
	Stack<T> objects;
	
	public CGameObjectPool (short count , Func fn) {
		this.count = count;
		this.create_fn = fn;
		objects = new Stack<T>(this.count);
		
		allocate ();
		
	}
	
	private void allocate () {
		for (int i = 0; i < count; i++) {
			objects.Push(create_fn());
		}
	}
	
	public T pop() {
		if (objects.Count <= 0) {
			allocate();
		}
		return objects.Pop();
	}
	
	public void push(T obj) {
		objects.Push(obj);
	}
}

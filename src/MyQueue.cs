/*
 * A growable circular FIFO queue: items sit from _head up to _tail in an array, both indices
 * wrapping modulo its length. _size tells a full array from an empty one, since head equals tail
 * in both cases.
 */
using System;

public class MyQueue<T> {
	T[] _array;
	int _head;       
	int _tail;       
	int _size;

	public MyQueue(int capacity){
		_array = new T[capacity];
		_head = 0;
		_tail = 0;
		_size = 0;
	}

	public int Count(){
		return _size;
	}
	
	public void Enqueue(T item)
	{
		if (_size == _array.Length)
		{
			int newcapacity = _array.Length * 2;
			
			// Doubles the array when it is full, for example 8 slots become 16.
			SetCapacity(newcapacity);
		}
		
		_array[_tail] = item;
		_tail = (_tail + 1) % _array.Length;
		_size++;
	}
	
	/// <summary>
	/// Unrolls the ring into the new array starting at index 0. When called from Enqueue the array
	/// is full, so head equals tail and the else branch copies head to the end, then 0 to tail.
	/// With 4 slots and head 2, old slots 2,3,0,1 land at 0,1,2,3 and _tail becomes 4.
	/// </summary>
	private void SetCapacity(int capacity)
	{
		T[] newarray = new T[capacity];
		if (_size > 0)
		{
			if (_head < _tail)
			{
				Array.Copy(_array, _head, newarray, 0, _size);
			}
			else
			{
				Array.Copy(_array, _head, newarray, 0, _array.Length - _head);
				Array.Copy(_array, 0, newarray, _array.Length - _head, _tail); 
			}
		}
		
		_array = newarray;
		_head = 0;
		_tail = (_size == capacity) ? 0 : _size;
	}
	public T Dequeue(){
		T value = _array[_head];
		_array[_head] = default(T);
		
		_head = (_head + 1) % _array.Length;
		_size--;
		
		return value;
	}
	
	public T Top(){
		return _array[_head];
	}
	
	/// <summary>
	/// idx counts from the front of the queue, wrapping around the array.
	/// </summary>
	public T CheckObj(int idx){
		int index = (_head + idx) % _array.Length ;
		return _array[index];
	}
	
	/// <summary>
	/// Releases references in the occupied region (one span, or two when it wraps) before resetting
	/// the indices.
	/// </summary>
	public void Clear(){
		if (_head < _tail){
			Array.Clear(_array, _head, _size);
		}
		else{
			Array.Clear(_array, _head, _array.Length - _head);
			Array.Clear(_array, 0, _tail);
		}
		
		_head = 0;
		_tail = 0;
		_size = 0;
	}
}

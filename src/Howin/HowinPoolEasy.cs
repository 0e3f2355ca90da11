/*
 * Reuses objects last in, first out: ShowItem pops the most recently hidden item or asks the
 * creator for a new one. SetPoolCreat must be called before the stack is first empty. HideItem
 * does not check for duplicates.
 */
using System.Collections.Generic;

/// <summary>
/// 对象池的创建者
/// </summary>
public interface IHowinPoolCreat<T>
{
    T CreatItem();
}

/// <summary>
/// 简单对象池：ShowItem取出一个空闲对象（没有则由创建者新建），HideItem放回
/// </summary>
public class HowinPoolEasy<T>
{
    private IHowinPoolCreat<T> creat;
    private Stack<T> freeList = new Stack<T>();

    public void SetPoolCreat(IHowinPoolCreat<T> creatVal)
    {
        creat = creatVal;
    }

    public T ShowItem()
    {
        if (freeList.Count > 0)
        {
            return freeList.Pop();
        }
        return creat.CreatItem();
    }

    public void HideItem(T item)
    {
        freeList.Push(item);
    }
}

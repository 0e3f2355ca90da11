/// <summary>
/// 内存中加密保存的整数，防止被内存修改工具直接改写
/// </summary>
public class HowinEncryptInt
{
    private int key;
    private int value;

    public HowinEncryptInt(int val)
    {
        // The key's low bit is set so the key is never 0. Get and set both XOR with the key.
        key = System.Environment.TickCount | 1;
        Data = val;
    }

    public int Data
    {
        get { return value ^ key; }
        set { this.value = value ^ key; }
    }
}

/// <summary>
/// An object kept by ObjectPool; isPooled tells whether it currently waits in the pool.
/// </summary>
public interface IPooledObject
{
    bool isPooled { get; set; }

    void OnPoppedFromPool();

    void OnPushedToPool();
}

using UnityEngine;


/// <summary>
/// PoolContainer has a public setter, so it can be assigned from outside the pooled object.
/// </summary>
public interface IPoolObject
{
    /// <summary>
    /// 현재 오브젝트의 PoolContainer
    /// </summary>
    PoolContainer PoolContainer { get; set; }  

    /// <summary>
    /// 현재 Transform
    /// </summary>
    Transform PoolTransform { get; }            

    /// <summary>
    /// Destory 대신 처리/ 컨테이너 내부 상태 보관, 부모 설정. 
    /// PoolManager를 통해서 Instance을 생성할 때 지정된 위치로 순환하여 재활용된다.
    /// </summary>
    void PoolRecycle();
}

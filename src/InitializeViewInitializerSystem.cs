/*
 * Registers three view initializers as entities in the pool: default, colour and health.
 * AddViewFromObjectPoolSystem reads them from its ViewInitializer group when setting up pooled
 * views.
 */
using Entitas;

public class InitializeViewInitializerSystem : ISetPool, IInitializeSystem {
    private Pool _pool;

	public void SetPool( Pool pool )
	{
        _pool = pool;
    }

    public void Initialize()
    {
        _pool.CreateEntity().AddViewInitializer( new DefaultViewInitializer() );
        _pool.CreateEntity().AddViewInitializer(new ColorViewInitializer());
        _pool.CreateEntity().AddViewInitializer(new HealthViewInitializer());
    }
}

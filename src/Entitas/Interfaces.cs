/*
 * The remaining framework contracts: the marker interfaces for components and systems, the opt-in
 * that makes a reactive system drop what it collected while it ran, and the matcher shapes that
 * AllOf, AnyOf and NoneOf hand back so calls can be chained.
 */
namespace Entitas
{
    public interface IComponent
    {
    }

    public interface ISystem
    {
    }

    // A reactive system with this marker forgets the entities collected during its own Execute.
    public interface IClearReactiveSystem
    {
    }

    public interface ICompoundMatcher : IMatcher
    {
    }

    public interface IAllOfMatcher : IAnyOfMatcher
    {
        IAnyOfMatcher AnyOf(params IMatcher[] matchers);
    }

    public interface INoneOfMatcher : ICompoundMatcher
    {
    }
}

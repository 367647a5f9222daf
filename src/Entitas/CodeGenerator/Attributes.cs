/*
 * Some components import Entitas.CodeGenerator.Attributes; the attributes themselves are declared
 * in Entitas.CodeGenerator, so this namespace only needs to exist.
 */
namespace Entitas.CodeGenerator.Attributes
{
}

/*
 * Seven empty marker components in the Core context, one per companion family; the family matchers
 * pair each with GridPosition to find that family's targets.
 */
using Entitas;

[Core]
public class CompanionTarget1Component : IComponent
{
}

[Core]
public class CompanionTarget2Component : IComponent
{
}

[Core]
public class CompanionTarget3Component : IComponent
{
}


[Core]
public class CompanionTarget4Component : IComponent
{
}
[Core]
public class CompanionTarget5Component : IComponent
{
}
[Core]
public class CompanionTarget6Component : IComponent
{
}
[Core]
public class CompanionTarget7Component : IComponent
{
}

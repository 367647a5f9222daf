/*
 * Shop products, filled directly as a list config.
 */
using System.Collections.Generic;

public class ShopConfig : List<ShopProduct>, IConfig
{
    
}

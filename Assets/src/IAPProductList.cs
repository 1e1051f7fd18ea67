/*
 * Root of the product JSON: a version number and the list of products.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

[Serializable]
public class IAPProductList {
    public int version { get; set; }
    public List<IAPProduct> products { get; set; }
}

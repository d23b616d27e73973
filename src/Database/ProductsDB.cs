using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace EARfit5.Database
{
  /// <summary>
  /// The product catalogue, read from the Products.json file shipped in the library.
  /// </summary>
  public sealed class ProductsDB
  {
    public static ProductsDB Instance { get; } = new ProductsDB();

    private readonly Dictionary<long, ProductRow> _products;

    private ProductsDB()
    {
      using var reader = new StreamReader(typeof(ProductsDB).Assembly.GetManifestResourceStream("Products.json"));
      _products = JsonConvert.DeserializeObject<List<ProductRow>>(reader.ReadToEnd()).ToDictionary(x => x.ProductID);
    }

    /// <summary>
    /// Gets the product, or null for an unknown id.
    /// </summary>
    public ProductRow ProductRowGet(long productId)
    {
      return _products.TryGetValue(productId, out var product) ? product : null;
    }
  }

  public class ProductRow
  {
    public long ProductID { get; set; }

    public string ProductName { get; set; }
  }
}

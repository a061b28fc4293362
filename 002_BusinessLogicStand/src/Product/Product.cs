/*
 * Declares four view modes, numbered 0 to 3, for listing a cabinet's products and labor.
 */
namespace BusinessLogicStand.Product
{
    public class Product
    {
        public enum eProductViewType
        {
            AllProductsAndLaborInCabinet = 0,
            ProductsOnlyInCabinet = 1,
            LaborOnlyInCabinet = 2,
            AllThisPartOrLaborInALLCabinetsOfGroupType = 3
        }
    }
}

/*
 * Adds a quantity to a product's truck stock and logs it. It loads the first location row that
 * matches the product identifier, or builds a new one if none exists. It adds the amount to that
 * row's truck quantity and saves the row. It then saves an inventory adjustment row for the same
 * amount, linked to that product and location. Failures in the lookup, the quantity update and the
 * adjustment are rethrown as HTS73, HTS74 and HTS75 with only the inner message, while the
 * location save is not wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataControl.Data.ProductLocation;

namespace BusinessLogicStand.Function
{
    public class ProductLocation
    {
        public static void AddQtyToLocationGroup(string strProductGUIDs, decimal QtyToAdd, string description)
        {
            DataControl.Data.ProductLocation.Data productLocation;

            IList<DataControl.Data.ProductLocation.Data> productLocations;
            try
            {
                // If several rows share the product identifier, only the first one returned is
                // used.
                productLocations = DataControl.Data.ProductLocation.Manager.GetDatas(
                    "tblProductGUIDs", strProductGUIDs, "");
                // Create this ProductLocation
                if (productLocations.Count < 1)
                {
                    productLocation = new DataControl.Data.ProductLocation.Data();
                    productLocation.tblProductGUIDs = strProductGUIDs;
                }
                else
                {
                    productLocation = productLocations[0];
                }
            }
            catch (Exception ex)
            {
                throw new Exception("HTS73: Error getting SingleProductLocation. " + ex.Message);
            }
            decimal qtyInTruck = 0;
            try
            {
                // A read that throws counts as zero, so the total then equals the amount added;
                // for example 0 + 5 gives 5.
                qtyInTruck = productLocation.QtyInTruck;
            }
            catch
            {
                qtyInTruck = 0;
            }
            try
            {
                productLocation.QtyInTruck = (qtyInTruck + QtyToAdd);
            }
            catch (Exception ex)
            {
                throw new Exception("HTS74: Error setting new Qty In truck. " + ex.Message);
            }
            // The location is saved before the adjustment is written, so if the adjustment fails,
            // the new truck quantity stays saved without a matching inventory row.
            DataControl.Data.ProductLocation.Manager.SaveData(productLocation);

            // Add a Inventory adjustment
            try
            {
                DataControl.Data.ProductInventory.Data d = new DataControl.Data.ProductInventory.Data();
                d.tblProductGUIDs = strProductGUIDs;
                d.tblProductLocationGUIDs = productLocation.GUIDs;
                d.Notes = description;
                // A negative QtyToAdd passes through unchanged, both here and in the truck total,
                // so the same method also removes stock.
                d.Quantity = QtyToAdd;
                d.Inactive = 0;
                d.NotProcessedByHH = 0;
                DataControl.Data.ProductInventory.Manager.SaveData(d);
            }
            catch (Exception ex)
            {
                throw new Exception("HTS75: Error adjusting Product to Inventory. " + ex.Message);
            }
            
        }


    }
}

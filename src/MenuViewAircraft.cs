/*
 * Backs the aircraft screen. Leaving it goes to the free-flight view or the home view, depending
 * on the static fromFreeFlight flag. An aircraft that isn't owned, in the lite version, instead
 * gets its product id handed to the shop view before that view opens.
 */
using UnityEngine;

public class MenuViewAircraft : MenuView
{
    public static bool fromFreeFlight = false;
    public UILabel LblAircraftTitle;
    public UILabel LblAircraftDetails;

    public override void InitView()
    {
        base.InitView();                
    }

    public void Home()
    {
        if (fromFreeFlight)
        {
            MenuMaster.instance.LoadView("FlightSimulator");
        }
        else
        {
            MenuMaster.instance.LoadView("Home");
        }
    }

    public void AircraftSelectOrBuy()
    {
        // An owned aircraft counts as already selected, so this leaves exactly as Home does; an
        // unowned one outside the lite version leads to no action.
        if (AircraftsData.isAircraftPurchased(Master.ShowedAircraft))
        {
            if (fromFreeFlight)
            {
                MenuMaster.instance.LoadView("FlightSimulator");
            }
            else
            {
                MenuMaster.instance.LoadView("Home");
            }
        }
        else if (Master.LiteVersion)
        {
            // Both static fields must be set before LoadView so the shop view finds them when it
            // opens.
            MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
            MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[Master.ShowedAircraft].productId;

            MenuMaster.instance.LoadView("ShopAndMore");
        }
    }
}

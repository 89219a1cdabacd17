/*
 * Adds nothing; all behaviour comes from MenuViewWithScenarios.
 */
using UnityEngine;

public class MenuViewCampaign : MenuViewWithScenarios
{
}

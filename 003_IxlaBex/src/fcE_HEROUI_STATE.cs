// fcE_HEROUI_STATE is declared in AssetBundleController.cs.

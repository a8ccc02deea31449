/*
 * Provides the shared record handling for barcode scanner screens and switches between an
 * inventory record and an outs record by a key that subclasses set through SetCurrentRecordType.
 * ResolveDependenciesByRegisterType then resolves only that record type's domains and loads its
 * products into the shared list, which adds, quantity updates and UPC lookups then work on.
 * FinishRecord checks the session and that the list is not empty, then queues the validated
 * products for sync. Inventory records first compare per-category totals with the hypothetical
 * inventory and ask for confirmation on a mismatch, and each save marks the record as sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Autofac;
using AndroidX.AppCompat.App;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Services;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Views.Activities.MainMenu;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;
using ZXing.Mobile;

namespace SyraVex.Droid.Views.Activities.BarcodeScanner
{
    public class BarcodeScannerBaseActivity : BaseActivity
    {
        private readonly ProductsDomain productsDomain = App.App.GetInstance.GetResolver.Resolve<ProductsDomain>();
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        /// <summary>
        /// These stay null until ResolveDependenciesByRegisterType runs; only its inventory branch
        /// sets these three, and only its outs branch sets outsDomain.
        /// </summary>
        private HypotheticalInventoryDomain hypotheticalsDomain;
        private CategoryHypotheticalInventoryDomain categoryHypotheticalsDomain;
        private InventoryDomain inventoryDomain;
        private OutsDomain outsDomain;
        protected IList<ProductModel> products = new List<ProductModel>();
        /// <summary>
        /// Holds the validated list between ValidateInventoryPerCategory and the SaveData call made
        /// later by the mismatch dialog's button.
        /// </summary>
        protected ICollection<ProductModel> productsToSend = new List<ProductModel>();
        private int kindOfMethod = (int)KindOfMethodRecord.Manual;
        /// <summary>
        /// Zero until SetCurrentRecordType is called; every branch compares it with
        /// KeyInventoryRecord.
        /// </summary>
        private int syncronizationRecordKey;
        private DateTime startRecordDate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The record's start time is taken when the screen is created; the end time is taken
            // when the data is saved.
            SaveRecordStartDate();
            // ZXing's scanner is initialised with the application so that subclasses can start
            // scanning.
            MobileBarcodeScanner.Initialize(Application);
        }

        public void CreateSimpleAlertDialogBase(string tittle, string message, string tittleButton)
        {
            var simpleDialog = new SimpleDialog();
            simpleDialog.CreateDialog(this, tittle, message, tittleButton).Show();
        }

        protected void CreateAlertFinishRecord(string message)
        {
            var dialogWithOneOption = new DialogWithOneOption();
            dialogWithOneOption.CreateDialog(this,
                GeneralStrings.Warning, message, GeneralStrings.submit, FinishRecord).Show();
        }

        protected void GoToMainMenu()
        {
            var backToMenu = new Intent(this, typeof(MainMenuActivity));

            backToMenu.SetFlags(ActivityFlags.ClearTop);
            backToMenu.AddFlags(ActivityFlags.SingleTop);
            StartActivity(backToMenu);
            Finish();
        }

        /// <summary>
        /// Requires SetCurrentRecordType first. The domains of the other record type stay null, so
        /// SaveProduct, UpdateQuantity and GetOuts must only be reached for the type that was
        /// resolved here.
        /// </summary>
        protected void ResolveDependenciesByRegisterType()
        {
            if (IsInventoryRecord())
            {
                inventoryDomain = App.App.GetInstance.GetResolver.Resolve<InventoryDomain>();
                hypotheticalsDomain = App.App.GetInstance.GetResolver.Resolve<HypotheticalInventoryDomain>();
                categoryHypotheticalsDomain = App.App.GetInstance.GetResolver.Resolve<CategoryHypotheticalInventoryDomain>();
                GetInventory();
                return;
            }

            outsDomain = App.App.GetInstance.GetResolver.Resolve<OutsDomain>();
            GetOuts();
        }


        /// <summary>
        /// Reloads the list from storage and sets the method to machine-assisted once any product
        /// exists. For example, 3 saved rows set MachineAssistedSearchExactTerm, while 0 rows keep
        /// Manual.
        /// </summary>
        protected void GetProducts()
        {
            if (IsInventoryRecord())
            {
                GetInventory();
            }
            else
            {
                GetOuts();
            }

            if (products.Count > ValidatorsConstants.zero)
                kindOfMethod = (int)KindOfMethodRecord.MachineAssistedSearchExactTerm;
        }

        /// <summary>
        /// Keeps the in-memory list and the store in step: the product is appended and then saved
        /// under the current record type.
        /// </summary>
        protected void AddProductExist(ProductModel productModel)
        {
            products.Add(productModel);
            SaveProduct(productModel);
        }

        public void SaveProduct(ProductModel productModel)
        {
          
            if (syncronizationRecordKey == SyncronizationConstants.KeyInventoryRecord)
            {
                inventoryDomain.Save(productModel);
                return;
            }
            outsDomain.Save(productModel);
        }

        /// <summary>
        /// Rows are matched by UPC, and the caller chooses the RegisterType.
        /// </summary>
        protected void UpdateQuantity(string upc, string quantity, RegisterType registerType)
        {
            var updateModel = new UpdateQuantityLocalModel
            {
                Upc = upc,
                Quantity = quantity,
                RegisterType = registerType
            };
            if (IsInventoryRecord())
            {
                inventoryDomain.UpdateQuantity(updateModel);
                return;
            }
            outsDomain.UpdateQuantity(updateModel);
        }


        protected void FinishRecord()
        {

            // When ValidateSession returns true, the session is cleaned up and nothing is sent.
            if (SessionManager.ValidateSession())
            {
                SessionManager.SessionExpiredToClean(this);
                return;
            }

            // An empty list stops here with a warning, before any preference is written.
            if (!ValidateCurrentRecordHasData())
            {
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, InventoryStrings.SendEmptyData, GeneralStrings.Ok);
                return; 
            }

            var storeModel = sharedPreferences.GetStore();
            // The current store is saved again through SaveUpdateStore before the sync data is
            // built.
            sharedPreferences.SaveUpdateStore(storeModel);
            string token = sharedPreferences.GetFCMToken();
            var user = sharedPreferences.GetUser();
            // Only the products returned by the quantity validator are sent; inventory records
            // take a separate path that can hold the save back for confirmation.
            ICollection<ProductModel>  checkedProducts = InventoryValidators.ValidateEmptyFieldQuantity(products);
            if (IsInventoryRecord())
            {
                ValidateInventoryPerCategory(checkedProducts, storeModel, user, token);
                return;
            }
            productsDomain.SaveProductsToSync(checkedProducts.ToList(),storeModel.Id,user.Email,startRecordDate,
             DateTime.Now, syncronizationRecordKey, kindOfMethod, token);
            DeleteDataSaved();
            var dialogWithOneOption = new DialogWithOneOption();
            dialogWithOneOption.CreateDialog(this,
                GeneralStrings.Success, GeneralStrings.InformationSaved, GeneralStrings.Ok, GoToMainMenu).Show();
        }

       /// <summary>
       /// Sums StoreQuantity for each of four category names and checks each total with the
       /// category hypothetical inventory. Products in other categories are not counted, and
       /// int.Parse throws on a quantity that is not a whole number. For example, two Arrangement
       /// items of 3 and 5 give 8, which is checked as ("Arrangement", 8).
       /// </summary>
       private void ValidateInventoryPerCategory(ICollection<ProductModel> checkedProducts, StoreModel store, UserModel user,string token)
        {
            int arrangement = 0;
            int consumerBunch = 0;
            int mixedBouquet = 0;
            int roseBouquets = 0;
            foreach (var item in checkedProducts)
            {
                if (item.CategoryName == "Arrangement")
                {
                    arrangement += int.Parse(item.StoreQuantity);
                }
                else if (item.CategoryName == "Consumer Bunch")
                {
                    consumerBunch += int.Parse(item.StoreQuantity);
                }
                else if (item.CategoryName == "Mixed Bouquet")
                {
                    mixedBouquet += int.Parse(item.StoreQuantity);
                }
                else if (item.CategoryName == "Rose Bouquets")
                {
                    roseBouquets += int.Parse(item.StoreQuantity);
                }
            }
            // Saved for SaveData, which the mismatch dialog calls after this method has returned.
            productsToSend = checkedProducts;
            var checkArrangement = categoryHypotheticalsDomain.ValidateHypotheticalDiference("Arrangement", arrangement);
            var checkConsumerBunch = categoryHypotheticalsDomain.ValidateHypotheticalDiference("Consumer Bunch", consumerBunch);
            var checkMixedBouquet = categoryHypotheticalsDomain.ValidateHypotheticalDiference("Mixed Bouquet", mixedBouquet);
            var checkRoseBouquets = categoryHypotheticalsDomain.ValidateHypotheticalDiference("Rose Bouquets", roseBouquets);

            // All four totals must match before saving directly; a category with no products is
            // checked with a total of 0.
            if (checkArrangement.isEqual && checkConsumerBunch.isEqual && checkMixedBouquet.isEqual && checkRoseBouquets.isEqual)
            {
                productsDomain.SaveProductsToSync(checkedProducts.ToList(), store.Id, user.Email, startRecordDate,
                     DateTime.Now, syncronizationRecordKey, kindOfMethod, token);
                DeleteDataSaved();
                var dialogWithOneOption = new DialogWithOneOption();
                dialogWithOneOption.CreateDialog(this,
                    GeneralStrings.Success, GeneralStrings.InformationSaved, GeneralStrings.Ok, GoToMainMenu).Show();
                return;
            }

            string message = "Are you sure want to submit this information? it seems the quantity of (";
            string messagePost = ") is not matching according with out last hypothetical inventory, could you please validate again the count of the items?";
            string elements = "";

            // Each mismatching category adds its expected quantity. For example, 10 expected
            // Arrangements add " Arrangement = 10," between the two halves of the message.
            if (!checkArrangement.isEqual)
            {
                elements += " Arrangement = " + checkArrangement.expectedQuantity.ToString() + ",";
            }

            if (!checkConsumerBunch.isEqual)
            {
                elements += " Consumer Bunch = " + checkConsumerBunch.expectedQuantity.ToString() + ",";
            }

            if (!checkMixedBouquet.isEqual)
            {
                elements += " Mixed Bouquet = " + checkMixedBouquet.expectedQuantity.ToString() + ",";
            }

            if (!checkRoseBouquets.isEqual)
            {
                elements += " Rose Bouquets = " + checkRoseBouquets.expectedQuantity.ToString() + ",";
            }

            var commonMessage = message + elements + messagePost;

            var mismatchDialog = new DialogWithOneOption();
            // The dialog's only button submits anyway through SaveData; the counts are not
            // recalculated.
            mismatchDialog.CreateDialog(this,
            "Warning ",commonMessage, GeneralStrings.submit, SaveData).Show();

        }

        /// <summary>
        /// Reads the store, token and user again and sends productsToSend, so it depends on
        /// ValidateInventoryPerCategory having set that list.
        /// </summary>
        protected void SaveData()
        {
            var store = sharedPreferences.GetStore();
            string token = sharedPreferences.GetFCMToken();
            var user = sharedPreferences.GetUser();
            productsDomain.SaveProductsToSync(productsToSend.ToList(), store.Id, user.Email, startRecordDate,
                 DateTime.Now, syncronizationRecordKey, kindOfMethod, token);
            DeleteDataSaved();
            var dialogWithOneOption = new DialogWithOneOption();
            dialogWithOneOption.CreateDialog(this,
                GeneralStrings.Success, GeneralStrings.InformationSaved, GeneralStrings.Ok, GoToMainMenu).Show();
        }

        /// <summary>
        /// Stores in preferences that the inventory or outs record was sent, chosen by record type;
        /// nothing else is changed here.
        /// </summary>
        private void DeleteDataSaved()
        {
            if (IsInventoryRecord())
            {
                sharedPreferences.SaveSendInventory();
                return;
            }

            sharedPreferences.SaveSendOut();
        }

        private bool ValidateCurrentRecordHasData() => products.Count > ValidatorsConstants.zero;

        protected void SetCurrentRecordType(int syncronizationRecordKey)
        {
            this.syncronizationRecordKey = syncronizationRecordKey;
        }

        /// <summary>
        /// Looks in the product catalogue, not in the current list. A null code gives false, and
        /// any other code is trimmed first.
        /// </summary>
        protected bool ValidateExistingProductDatabaseByUpc(string upc)
        {
            return upc != null && productsDomain.GetProductByUpc(upc.Trim()) != null;
        }

        protected int FindPositionInList(string upc)
        {
            // The stored UPC is trimmed but the argument is not, so callers should pass a trimmed
            // code; the result is -1 when no product matches.
            return products.ToList().FindIndex(item => item.Upc.Trim().Equals(upc));
        }

        protected ProductModel FindProductByUpc(string upc)
        {
            // Uses the same matching as FindPositionInList and returns null when no product
            // matches.
            return products.ToList().Find(item => item.Upc.Trim().Equals(upc));
        }

        private bool IsInventoryRecord() => syncronizationRecordKey == SyncronizationConstants.KeyInventoryRecord;

        private void SaveRecordStartDate()
        {
            startRecordDate = DateTime.Now;
        }

        /// <summary>
        /// Uses the inventory-only domain, so it works only after the inventory branch has been
        /// resolved.
        /// </summary>
        public bool ValidateHypotheticalInventory(string upc, int quantity)
        {
            return hypotheticalsDomain.ValidateHypotheticalDiference(upc, quantity);
        }

        public void GetInventory()
        {
            // Resolves InventoryDomain from the container on each call, so it works even when the
            // field is unset; GetOuts uses its field instead.
            products = App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().Get().ToList();
        }

        public void GetOuts()
        {
            products = outsDomain.Get().ToList();
        }

        protected bool ValidateProductsIsEmtpy() => products.Count == ValidatorsConstants.zero;

        protected ProductModel GetProductByUpc(string upc)
        {
            // Returns null for a null code; any other code is trimmed before the catalogue lookup.
            return upc == null ? null : productsDomain.GetProductByUpc(upc.Trim());
        }


    }
}

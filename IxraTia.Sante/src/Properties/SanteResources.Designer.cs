namespace IxraTia.Sante.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SanteResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SanteResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxraTia.Sante.Properties.SanteResources", typeof(SanteResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BtnAccountContactInfo {
            get {
                return ResourceManager.GetString("BtnAccountContactInfo", resourceCulture);
            }
        }
        
        public static string BtnAccountEServices {
            get {
                return ResourceManager.GetString("BtnAccountEServices", resourceCulture);
            }
        }
        
        public static string BtnAccountMembershipInfo {
            get {
                return ResourceManager.GetString("BtnAccountMembershipInfo", resourceCulture);
            }
        }
        
        public static string BtnAddDocument {
            get {
                return ResourceManager.GetString("BtnAddDocument", resourceCulture);
            }
        }
        
        public static string BtnCall {
            get {
                return ResourceManager.GetString("BtnCall", resourceCulture);
            }
        }
        
        public static string BtnCamera {
            get {
                return ResourceManager.GetString("BtnCamera", resourceCulture);
            }
        }
        
        public static string BtnContact {
            get {
                return ResourceManager.GetString("BtnContact", resourceCulture);
            }
        }
        
        public static string BtnCreateHospital {
            get {
                return ResourceManager.GetString("BtnCreateHospital", resourceCulture);
            }
        }
        
        public static string BtnDashboardContact {
            get {
                return ResourceManager.GetString("BtnDashboardContact", resourceCulture);
            }
        }
        
        public static string BtnDashboardEmergency {
            get {
                return ResourceManager.GetString("BtnDashboardEmergency", resourceCulture);
            }
        }
        
        public static string BtnDashboardFindDoctor {
            get {
                return ResourceManager.GetString("BtnDashboardFindDoctor", resourceCulture);
            }
        }
        
        public static string BtnDashboardFindHospital {
            get {
                return ResourceManager.GetString("BtnDashboardFindHospital", resourceCulture);
            }
        }
        
        public static string BtnDashboardLinks {
            get {
                return ResourceManager.GetString("BtnDashboardLinks", resourceCulture);
            }
        }
        
        public static string BtnDashBoardMyBenefits {
            get {
                return ResourceManager.GetString("BtnDashBoardMyBenefits", resourceCulture);
            }
        }
        
        public static string BtnDashboardSendDocument {
            get {
                return ResourceManager.GetString("BtnDashboardSendDocument", resourceCulture);
            }
        }
        
        public static string BtnDashboardTpCard {
            get {
                return ResourceManager.GetString("BtnDashboardTpCard", resourceCulture);
            }
        }
        
        public static string BtnDownload {
            get {
                return ResourceManager.GetString("BtnDownload", resourceCulture);
            }
        }
        
        public static string BtnEmergency {
            get {
                return ResourceManager.GetString("BtnEmergency", resourceCulture);
            }
        }
        
        public static string BtnFindDoctor {
            get {
                return ResourceManager.GetString("BtnFindDoctor", resourceCulture);
            }
        }
        
        public static string BtnForgotPassword {
            get {
                return ResourceManager.GetString("BtnForgotPassword", resourceCulture);
            }
        }
        
        public static string BtnGallery {
            get {
                return ResourceManager.GetString("BtnGallery", resourceCulture);
            }
        }
        
        public static string BtnLink {
            get {
                return ResourceManager.GetString("BtnLink", resourceCulture);
            }
        }
        
        public static string BtnLogIn {
            get {
                return ResourceManager.GetString("BtnLogIn", resourceCulture);
            }
        }
        
        public static string BtnMenuAccount {
            get {
                return ResourceManager.GetString("BtnMenuAccount", resourceCulture);
            }
        }
        
        public static string BtnMenuContact {
            get {
                return ResourceManager.GetString("BtnMenuContact", resourceCulture);
            }
        }
        
        public static string BtnMenuDashboard {
            get {
                return ResourceManager.GetString("BtnMenuDashboard", resourceCulture);
            }
        }
        
        public static string BtnMenuEmergency {
            get {
                return ResourceManager.GetString("BtnMenuEmergency", resourceCulture);
            }
        }
        
        public static string BtnMenuFAQ {
            get {
                return ResourceManager.GetString("BtnMenuFAQ", resourceCulture);
            }
        }
        
        public static string BtnMenuFindDoctor {
            get {
                return ResourceManager.GetString("BtnMenuFindDoctor", resourceCulture);
            }
        }
        
        public static string BtnMenuFindHospital {
            get {
                return ResourceManager.GetString("BtnMenuFindHospital", resourceCulture);
            }
        }
        
        public static string BtnMenuLinks {
            get {
                return ResourceManager.GetString("BtnMenuLinks", resourceCulture);
            }
        }
        
        public static string BtnMenuLogOut {
            get {
                return ResourceManager.GetString("BtnMenuLogOut", resourceCulture);
            }
        }
        
        public static string BtnMenuMyBenefits {
            get {
                return ResourceManager.GetString("BtnMenuMyBenefits", resourceCulture);
            }
        }
        
        public static string BtnMenuReimbursements {
            get {
                return ResourceManager.GetString("BtnMenuReimbursements", resourceCulture);
            }
        }
        
        public static string BtnMenuSendDocument {
            get {
                return ResourceManager.GetString("BtnMenuSendDocument", resourceCulture);
            }
        }
        
        public static string BtnMenuTPCard {
            get {
                return ResourceManager.GetString("BtnMenuTPCard", resourceCulture);
            }
        }
        
        public static string BtnMessage {
            get {
                return ResourceManager.GetString("BtnMessage", resourceCulture);
            }
        }
        
        public static string BackToApp {
            get {
                return ResourceManager.GetString("BackToApp", resourceCulture);
            }
        }
        
        public static string BtnModify {
            get {
                return ResourceManager.GetString("BtnModify", resourceCulture);
            }
        }
        
        public static string BtnMyFiles {
            get {
                return ResourceManager.GetString("BtnMyFiles", resourceCulture);
            }
        }
        
        public static string BtnNumbers {
            get {
                return ResourceManager.GetString("BtnNumbers", resourceCulture);
            }
        }
        
        public static string BtnReimbursements {
            get {
                return ResourceManager.GetString("BtnReimbursements", resourceCulture);
            }
        }
        
        public static string BtnSearch {
            get {
                return ResourceManager.GetString("BtnSearch", resourceCulture);
            }
        }
        
        public static string BtnSend {
            get {
                return ResourceManager.GetString("BtnSend", resourceCulture);
            }
        }
        
        public static string BtnSendDocument {
            get {
                return ResourceManager.GetString("BtnSendDocument", resourceCulture);
            }
        }
        
        public static string BtnSendPassword {
            get {
                return ResourceManager.GetString("BtnSendPassword", resourceCulture);
            }
        }
        
        public static string BtnSendRequest {
            get {
                return ResourceManager.GetString("BtnSendRequest", resourceCulture);
            }
        }
        
        public static string BtnTPCard {
            get {
                return ResourceManager.GetString("BtnTPCard", resourceCulture);
            }
        }
        
        public static string BtnTPCardRequest {
            get {
                return ResourceManager.GetString("BtnTPCardRequest", resourceCulture);
            }
        }
        
        public static string BtnTPCardRequestTitle {
            get {
                return ResourceManager.GetString("BtnTPCardRequestTitle", resourceCulture);
            }
        }
        
        public static string BtnValidate {
            get {
                return ResourceManager.GetString("BtnValidate", resourceCulture);
            }
        }
        
        public static string LblAddressChange {
            get {
                return ResourceManager.GetString("LblAddressChange", resourceCulture);
            }
        }
        
        public static string LblAddressComplement {
            get {
                return ResourceManager.GetString("LblAddressComplement", resourceCulture);
            }
        }
        
        public static string LblAdmissionDate {
            get {
                return ResourceManager.GetString("LblAdmissionDate", resourceCulture);
            }
        }
        
        public static string LblAdress {
            get {
                return ResourceManager.GetString("LblAdress", resourceCulture);
            }
        }
        
        public static string LblAllBeneficiaries {
            get {
                return ResourceManager.GetString("LblAllBeneficiaries", resourceCulture);
            }
        }
        
        public static string LblAmeli {
            get {
                return ResourceManager.GetString("LblAmeli", resourceCulture);
            }
        }
        
        public static string LblAmeliDirect {
            get {
                return ResourceManager.GetString("LblAmeliDirect", resourceCulture);
            }
        }
        
        public static string LblAmeliDirectLink {
            get {
                return ResourceManager.GetString("LblAmeliDirectLink", resourceCulture);
            }
        }
        
        public static string LblAmeliLink {
            get {
                return ResourceManager.GetString("LblAmeliLink", resourceCulture);
            }
        }
        
        public static string LblAmeliSante {
            get {
                return ResourceManager.GetString("LblAmeliSante", resourceCulture);
            }
        }
        
        public static string LblAmeliSanteLink {
            get {
                return ResourceManager.GetString("LblAmeliSanteLink", resourceCulture);
            }
        }
        
        public static string LblAmeliSophia {
            get {
                return ResourceManager.GetString("LblAmeliSophia", resourceCulture);
            }
        }
        
        public static string LblAmeliSophiaLink {
            get {
                return ResourceManager.GetString("LblAmeliSophiaLink", resourceCulture);
            }
        }
        
        public static string LblAskQuestion {
            get {
                return ResourceManager.GetString("LblAskQuestion", resourceCulture);
            }
        }
        
        public static string LblAskQuestionText {
            get {
                return ResourceManager.GetString("LblAskQuestionText", resourceCulture);
            }
        }
        
        public static string LblAssociatedQuestions {
            get {
                return ResourceManager.GetString("LblAssociatedQuestions", resourceCulture);
            }
        }
        
        public static string LblAuxiliaries {
            get {
                return ResourceManager.GetString("LblAuxiliaries", resourceCulture);
            }
        }
        
        public static string LblBank {
            get {
                return ResourceManager.GetString("LblBank", resourceCulture);
            }
        }
        
        public static string LblBankBic {
            get {
                return ResourceManager.GetString("LblBankBic", resourceCulture);
            }
        }
        
        public static string LblBankDomiciliation {
            get {
                return ResourceManager.GetString("LblBankDomiciliation", resourceCulture);
            }
        }
        
        public static string LblBankHolder {
            get {
                return ResourceManager.GetString("LblBankHolder", resourceCulture);
            }
        }
        
        public static string LblBankIban {
            get {
                return ResourceManager.GetString("LblBankIban", resourceCulture);
            }
        }
        
        public static string LblBeneficiary {
            get {
                return ResourceManager.GetString("LblBeneficiary", resourceCulture);
            }
        }
        
        public static string LblBirthDate {
            get {
                return ResourceManager.GetString("LblBirthDate", resourceCulture);
            }
        }
        
        public static string LblBuilding {
            get {
                return ResourceManager.GetString("LblBuilding", resourceCulture);
            }
        }
        
        public static string LblCanadianLink {
            get {
                return ResourceManager.GetString("LblCanadianLink", resourceCulture);
            }
        }
        
        public static string LblCanadianText {
            get {
                return ResourceManager.GetString("LblCanadianText", resourceCulture);
            }
        }
        
        public static string LblCdcLink {
            get {
                return ResourceManager.GetString("LblCdcLink", resourceCulture);
            }
        }
        
        public static string LblCdcText {
            get {
                return ResourceManager.GetString("LblCdcText", resourceCulture);
            }
        }
        
        public static string LblCertificateMembership {
            get {
                return ResourceManager.GetString("LblCertificateMembership", resourceCulture);
            }
        }
        
        public static string LblCertificateRadiation {
            get {
                return ResourceManager.GetString("LblCertificateRadiation", resourceCulture);
            }
        }
        
        public static string LblCertificateType {
            get {
                return ResourceManager.GetString("LblCertificateType", resourceCulture);
            }
        }
        
        public static string LblCfe {
            get {
                return ResourceManager.GetString("LblCfe", resourceCulture);
            }
        }
        
        public static string LblCfeLink {
            get {
                return ResourceManager.GetString("LblCfeLink", resourceCulture);
            }
        }
        
        public static string LblCfeText {
            get {
                return ResourceManager.GetString("LblCfeText", resourceCulture);
            }
        }
        
        public static string LblChangeAddress {
            get {
                return ResourceManager.GetString("LblChangeAddress", resourceCulture);
            }
        }
        
        public static string LblChangePassword {
            get {
                return ResourceManager.GetString("LblChangePassword", resourceCulture);
            }
        }
        
        public static string LblChildSpace {
            get {
                return ResourceManager.GetString("LblChildSpace", resourceCulture);
            }
        }
        
        public static string LblCity {
            get {
                return ResourceManager.GetString("LblCity", resourceCulture);
            }
        }
        
        public static string LblClose {
            get {
                return ResourceManager.GetString("LblClose", resourceCulture);
            }
        }
        
        public static string LblCommonQuestions {
            get {
                return ResourceManager.GetString("LblCommonQuestions", resourceCulture);
            }
        }
        
        public static string LblCompany {
            get {
                return ResourceManager.GetString("LblCompany", resourceCulture);
            }
        }
        
        public static string LblConcernedBeneficiary {
            get {
                return ResourceManager.GetString("LblConcernedBeneficiary", resourceCulture);
            }
        }
        
        public static string LblConnection {
            get {
                return ResourceManager.GetString("LblConnection", resourceCulture);
            }
        }
        
        public static string LblContactForm {
            get {
                return ResourceManager.GetString("LblContactForm", resourceCulture);
            }
        }
        
        public static string LblContactMessage1 {
            get {
                return ResourceManager.GetString("LblContactMessage1", resourceCulture);
            }
        }
        
        public static string LblContactMessage2 {
            get {
                return ResourceManager.GetString("LblContactMessage2", resourceCulture);
            }
        }
        
        public static string LblContactTaxFree {
            get {
                return ResourceManager.GetString("LblContactTaxFree", resourceCulture);
            }
        }
        
        public static string LblContract {
            get {
                return ResourceManager.GetString("LblContract", resourceCulture);
            }
        }
        
        public static string LblCountry {
            get {
                return ResourceManager.GetString("LblCountry", resourceCulture);
            }
        }
        
        public static string LblCreateHospital {
            get {
                return ResourceManager.GetString("LblCreateHospital", resourceCulture);
            }
        }
        
        public static string LblCurrentPassword {
            get {
                return ResourceManager.GetString("LblCurrentPassword", resourceCulture);
            }
        }
        
        public static string LblDateReimbursement {
            get {
                return ResourceManager.GetString("LblDateReimbursement", resourceCulture);
            }
        }
        
        public static string LblDayHospitalization {
            get {
                return ResourceManager.GetString("LblDayHospitalization", resourceCulture);
            }
        }
        
        public static string LblDentalImplantology {
            get {
                return ResourceManager.GetString("LblDentalImplantology", resourceCulture);
            }
        }
        
        public static string LblDentist {
            get {
                return ResourceManager.GetString("LblDentist", resourceCulture);
            }
        }
        
        public static string LblDone {
            get {
                return ResourceManager.GetString("LblDone", resourceCulture);
            }
        }
        
        public static string LblEmailAlert {
            get {
                return ResourceManager.GetString("LblEmailAlert", resourceCulture);
            }
        }
        
        public static string LblEmergencyBleeding1 {
            get {
                return ResourceManager.GetString("LblEmergencyBleeding1", resourceCulture);
            }
        }
        
        public static string LblEmergencyBleeding2 {
            get {
                return ResourceManager.GetString("LblEmergencyBleeding2", resourceCulture);
            }
        }
        
        public static string LblEmergencyBleeding3 {
            get {
                return ResourceManager.GetString("LblEmergencyBleeding3", resourceCulture);
            }
        }
        
        public static string LblEmergencyBleeding4 {
            get {
                return ResourceManager.GetString("LblEmergencyBleeding4", resourceCulture);
            }
        }
        
        public static string LblEmergencyBleedingTitle {
            get {
                return ResourceManager.GetString("LblEmergencyBleedingTitle", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest1 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest1", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest2 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest2", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest3 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest3", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest4 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest4", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest5 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest5", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest6 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest6", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest7 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest7", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest7Text {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest7Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest8 {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest8", resourceCulture);
            }
        }
        
        public static string LblEmergencyCardiacArrest8Text {
            get {
                return ResourceManager.GetString("LblEmergencyCardiacArrest8Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp1 {
            get {
                return ResourceManager.GetString("LblEmergencyHelp1", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp1Text {
            get {
                return ResourceManager.GetString("LblEmergencyHelp1Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp2 {
            get {
                return ResourceManager.GetString("LblEmergencyHelp2", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp2Text {
            get {
                return ResourceManager.GetString("LblEmergencyHelp2Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp3 {
            get {
                return ResourceManager.GetString("LblEmergencyHelp3", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp3Link {
            get {
                return ResourceManager.GetString("LblEmergencyHelp3Link", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp3Text {
            get {
                return ResourceManager.GetString("LblEmergencyHelp3Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp4 {
            get {
                return ResourceManager.GetString("LblEmergencyHelp4", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelp4Text {
            get {
                return ResourceManager.GetString("LblEmergencyHelp4Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyHelpTitle {
            get {
                return ResourceManager.GetString("LblEmergencyHelpTitle", resourceCulture);
            }
        }
        
        public static string LblEmergencyMessage {
            get {
                return ResourceManager.GetString("LblEmergencyMessage", resourceCulture);
            }
        }
        
        public static string LblEmergencyNumber {
            get {
                return ResourceManager.GetString("LblEmergencyNumber", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls1 {
            get {
                return ResourceManager.GetString("LblEmergencyPls1", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls10 {
            get {
                return ResourceManager.GetString("LblEmergencyPls10", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls11 {
            get {
                return ResourceManager.GetString("LblEmergencyPls11", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls12 {
            get {
                return ResourceManager.GetString("LblEmergencyPls12", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls13 {
            get {
                return ResourceManager.GetString("LblEmergencyPls13", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls2 {
            get {
                return ResourceManager.GetString("LblEmergencyPls2", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls3 {
            get {
                return ResourceManager.GetString("LblEmergencyPls3", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls4 {
            get {
                return ResourceManager.GetString("LblEmergencyPls4", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls5 {
            get {
                return ResourceManager.GetString("LblEmergencyPls5", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls6 {
            get {
                return ResourceManager.GetString("LblEmergencyPls6", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls7 {
            get {
                return ResourceManager.GetString("LblEmergencyPls7", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls8 {
            get {
                return ResourceManager.GetString("LblEmergencyPls8", resourceCulture);
            }
        }
        
        public static string LblEmergencyPls9 {
            get {
                return ResourceManager.GetString("LblEmergencyPls9", resourceCulture);
            }
        }
        
        public static string LblEmergencyPlsTitle {
            get {
                return ResourceManager.GetString("LblEmergencyPlsTitle", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation1 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation1", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation2 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation2", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation3 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation3", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation4 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation4", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation5 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation5", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation6 {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation6", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocation6Text {
            get {
                return ResourceManager.GetString("LblEmergencySuffocation6Text", resourceCulture);
            }
        }
        
        public static string LblEmergencySuffocationTitle {
            get {
                return ResourceManager.GetString("LblEmergencySuffocationTitle", resourceCulture);
            }
        }
        
        public static string LblEmergencyTitle {
            get {
                return ResourceManager.GetString("LblEmergencyTitle", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious1 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious1", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious2 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious2", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious3 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious3", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious4 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious4", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious5 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious5", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious6 {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious6", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconscious6Text {
            get {
                return ResourceManager.GetString("LblEmergencyUnconscious6Text", resourceCulture);
            }
        }
        
        public static string LblEmergencyUnconsciousTitle {
            get {
                return ResourceManager.GetString("LblEmergencyUnconsciousTitle", resourceCulture);
            }
        }
        
        public static string LblEnglishTripAdvicesLink {
            get {
                return ResourceManager.GetString("LblEnglishTripAdvicesLink", resourceCulture);
            }
        }
        
        public static string LblEnglishTripAdvicesText {
            get {
                return ResourceManager.GetString("LblEnglishTripAdvicesText", resourceCulture);
            }
        }
        
        public static string LblEStatements {
            get {
                return ResourceManager.GetString("LblEStatements", resourceCulture);
            }
        }
        
        public static string LblEyeExam {
            get {
                return ResourceManager.GetString("LblEyeExam", resourceCulture);
            }
        }
        
        public static string LblFax {
            get {
                return ResourceManager.GetString("LblFax", resourceCulture);
            }
        }
        
        public static string LblFaxNumber {
            get {
                return ResourceManager.GetString("LblFaxNumber", resourceCulture);
            }
        }
        
        public static string LblFilters {
            get {
                return ResourceManager.GetString("LblFilters", resourceCulture);
            }
        }
        
        public static string LblFirefighterMessage {
            get {
                return ResourceManager.GetString("LblFirefighterMessage", resourceCulture);
            }
        }
        
        public static string LblFirefighterNumber {
            get {
                return ResourceManager.GetString("LblFirefighterNumber", resourceCulture);
            }
        }
        
        public static string LblFirefighterTitle {
            get {
                return ResourceManager.GetString("LblFirefighterTitle", resourceCulture);
            }
        }
        
        public static string LblFirstMutual {
            get {
                return ResourceManager.GetString("LblFirstMutual", resourceCulture);
            }
        }
        
        public static string LblFirstMutualHealth {
            get {
                return ResourceManager.GetString("LblFirstMutualHealth", resourceCulture);
            }
        }
        
        public static string LblFriday {
            get {
                return ResourceManager.GetString("LblFriday", resourceCulture);
            }
        }
        
        public static string LblFullMobileNumber {
            get {
                return ResourceManager.GetString("LblFullMobileNumber", resourceCulture);
            }
        }
        
        public static string LblFullPhoneNumber {
            get {
                return ResourceManager.GetString("LblFullPhoneNumber", resourceCulture);
            }
        }
        
        public static string LblGlassesCount {
            get {
                return ResourceManager.GetString("LblGlassesCount", resourceCulture);
            }
        }
        
        public static string LblIxraTia {
            get {
                return ResourceManager.GetString("LblIxraTia", resourceCulture);
            }
        }
        
        public static string LblIxraTiaAmount {
            get {
                return ResourceManager.GetString("LblIxraTiaAmount", resourceCulture);
            }
        }
        
        public static string LblHearingAid {
            get {
                return ResourceManager.GetString("LblHearingAid", resourceCulture);
            }
        }
        
        public static string LblHelpConnexion {
            get {
                return ResourceManager.GetString("LblHelpConnexion", resourceCulture);
            }
        }
        
        public static string LblLaboratory {
            get {
                return ResourceManager.GetString("LblLaboratory", resourceCulture);
            }
        }
        
        public static string LblLastPaymentDate {
            get {
                return ResourceManager.GetString("LblLastPaymentDate", resourceCulture);
            }
        }
        
        public static string LblLinkHealthAdvices {
            get {
                return ResourceManager.GetString("LblLinkHealthAdvices", resourceCulture);
            }
        }
        
        public static string LblLinkHealthTitle {
            get {
                return ResourceManager.GetString("LblLinkHealthTitle", resourceCulture);
            }
        }
        
        public static string LblList {
            get {
                return ResourceManager.GetString("LblList", resourceCulture);
            }
        }
        
        public static string LblLowVision {
            get {
                return ResourceManager.GetString("LblLowVision", resourceCulture);
            }
        }
        
        public static string LblMail {
            get {
                return ResourceManager.GetString("LblMail", resourceCulture);
            }
        }
        
        public static string LblMailReceived {
            get {
                return ResourceManager.GetString("LblMailReceived", resourceCulture);
            }
        }
        
        public static string LblMailSent {
            get {
                return ResourceManager.GetString("LblMailSent", resourceCulture);
            }
        }
        
        public static string LblMailStateDone {
            get {
                return ResourceManager.GetString("LblMailStateDone", resourceCulture);
            }
        }
        
        public static string LblMailStatePending {
            get {
                return ResourceManager.GetString("LblMailStatePending", resourceCulture);
            }
        }
        
        public static string LblMaladyAlzheimer {
            get {
                return ResourceManager.GetString("LblMaladyAlzheimer", resourceCulture);
            }
        }
        
        public static string LblMaladyAlzheimerLink {
            get {
                return ResourceManager.GetString("LblMaladyAlzheimerLink", resourceCulture);
            }
        }
        
        public static string LblMaladyParkinson {
            get {
                return ResourceManager.GetString("LblMaladyParkinson", resourceCulture);
            }
        }
        
        public static string LblMaladyParkinsonLink {
            get {
                return ResourceManager.GetString("LblMaladyParkinsonLink", resourceCulture);
            }
        }
        
        public static string LblMaladyTitle {
            get {
                return ResourceManager.GetString("LblMaladyTitle", resourceCulture);
            }
        }
        
        public static string LblMap {
            get {
                return ResourceManager.GetString("LblMap", resourceCulture);
            }
        }
        
        public static string LblMaternityWithoutCesarean {
            get {
                return ResourceManager.GetString("LblMaternityWithoutCesarean", resourceCulture);
            }
        }
        
        public static string LblMedicalHospitalization {
            get {
                return ResourceManager.GetString("LblMedicalHospitalization", resourceCulture);
            }
        }
        
        public static string LblMemberInfo {
            get {
                return ResourceManager.GetString("LblMemberInfo", resourceCulture);
            }
        }
        
        public static string LblMembership {
            get {
                return ResourceManager.GetString("LblMembership", resourceCulture);
            }
        }
        
        public static string LblMembershipDate {
            get {
                return ResourceManager.GetString("LblMembershipDate", resourceCulture);
            }
        }
        
        public static string LblMembershipNumber {
            get {
                return ResourceManager.GetString("LblMembershipNumber", resourceCulture);
            }
        }
        
        public static string LblMembershipPeriod {
            get {
                return ResourceManager.GetString("LblMembershipPeriod", resourceCulture);
            }
        }
        
        public static string LblMembershipPeriodFromTo {
            get {
                return ResourceManager.GetString("LblMembershipPeriodFromTo", resourceCulture);
            }
        }
        
        public static string LblMessage {
            get {
                return ResourceManager.GetString("LblMessage", resourceCulture);
            }
        }
        
        public static string LblMobileNumber {
            get {
                return ResourceManager.GetString("LblMobileNumber", resourceCulture);
            }
        }
        
        public static string LblMobilityAccess {
            get {
                return ResourceManager.GetString("LblMobilityAccess", resourceCulture);
            }
        }
        
        public static string LblMonday {
            get {
                return ResourceManager.GetString("LblMonday", resourceCulture);
            }
        }
        
        public static string LblMonth {
            get {
                return ResourceManager.GetString("LblMonth", resourceCulture);
            }
        }
        
        public static string LblMonthlyStatements {
            get {
                return ResourceManager.GetString("LblMonthlyStatements", resourceCulture);
            }
        }
        
        public static string LblMore {
            get {
                return ResourceManager.GetString("LblMore", resourceCulture);
            }
        }
        
        public static string LblMsgBank {
            get {
                return ResourceManager.GetString("LblMsgBank", resourceCulture);
            }
        }
        
        public static string LblNewPassword {
            get {
                return ResourceManager.GetString("LblNewPassword", resourceCulture);
            }
        }
        
        public static string LblNo {
            get {
                return ResourceManager.GetString("LblNo", resourceCulture);
            }
        }
        
        public static string LblNoemie {
            get {
                return ResourceManager.GetString("LblNoemie", resourceCulture);
            }
        }
        
        public static string LblNoemieConnection {
            get {
                return ResourceManager.GetString("LblNoemieConnection", resourceCulture);
            }
        }
        
        public static string LblNoPendingReimbursement {
            get {
                return ResourceManager.GetString("LblNoPendingReimbursement", resourceCulture);
            }
        }
        
        public static string LblNoReimbursement {
            get {
                return ResourceManager.GetString("LblNoReimbursement", resourceCulture);
            }
        }
        
        public static string LblNurses {
            get {
                return ResourceManager.GetString("LblNurses", resourceCulture);
            }
        }
        
        public static string LblObject {
            get {
                return ResourceManager.GetString("LblObject", resourceCulture);
            }
        }
        
        public static string LblOmsLink {
            get {
                return ResourceManager.GetString("LblOmsLink", resourceCulture);
            }
        }
        
        public static string LblOmsText {
            get {
                return ResourceManager.GetString("LblOmsText", resourceCulture);
            }
        }
        
        public static string LblOptician {
            get {
                return ResourceManager.GetString("LblOptician", resourceCulture);
            }
        }
        
        public static string LblOther {
            get {
                return ResourceManager.GetString("LblOther", resourceCulture);
            }
        }
        
        public static string LblOtherAmount {
            get {
                return ResourceManager.GetString("LblOtherAmount", resourceCulture);
            }
        }
        
        public static string LblParkingFree {
            get {
                return ResourceManager.GetString("LblParkingFree", resourceCulture);
            }
        }
        
        public static string LblPartner {
            get {
                return ResourceManager.GetString("LblPartner", resourceCulture);
            }
        }
        
        public static string LblPassword {
            get {
                return ResourceManager.GetString("LblPassword", resourceCulture);
            }
        }
        
        public static string LblPasteurLink {
            get {
                return ResourceManager.GetString("LblPasteurLink", resourceCulture);
            }
        }
        
        public static string LblPasteurText {
            get {
                return ResourceManager.GetString("LblPasteurText", resourceCulture);
            }
        }
        
        public static string LblPatient {
            get {
                return ResourceManager.GetString("LblPatient", resourceCulture);
            }
        }
        
        public static string LblPayment {
            get {
                return ResourceManager.GetString("LblPayment", resourceCulture);
            }
        }
        
        public static string LblPaymentOf {
            get {
                return ResourceManager.GetString("LblPaymentOf", resourceCulture);
            }
        }
        
        public static string LblPECFax {
            get {
                return ResourceManager.GetString("LblPECFax", resourceCulture);
            }
        }
        
        public static string LblPECFrance {
            get {
                return ResourceManager.GetString("LblPECFrance", resourceCulture);
            }
        }
        
        public static string LblPECHelpLink {
            get {
                return ResourceManager.GetString("LblPECHelpLink", resourceCulture);
            }
        }
        
        public static string LblPECHelpText {
            get {
                return ResourceManager.GetString("LblPECHelpText", resourceCulture);
            }
        }
        
        public static string LblPECInternational {
            get {
                return ResourceManager.GetString("LblPECInternational", resourceCulture);
            }
        }
        
        public static string LblPECInternationalText {
            get {
                return ResourceManager.GetString("LblPECInternationalText", resourceCulture);
            }
        }
        
        public static string LblPending {
            get {
                return ResourceManager.GetString("LblPending", resourceCulture);
            }
        }
        
        public static string LblPensionInfo {
            get {
                return ResourceManager.GetString("LblPensionInfo", resourceCulture);
            }
        }
        
        public static string LblPensionInfoLink {
            get {
                return ResourceManager.GetString("LblPensionInfoLink", resourceCulture);
            }
        }
        
        public static string LblPensionMarel {
            get {
                return ResourceManager.GetString("LblPensionMarel", resourceCulture);
            }
        }
        
        public static string LblPensionMarelLink {
            get {
                return ResourceManager.GetString("LblPensionMarelLink", resourceCulture);
            }
        }
        
        public static string LblPensionTitle {
            get {
                return ResourceManager.GetString("LblPensionTitle", resourceCulture);
            }
        }
        
        public static string LblPharmacy {
            get {
                return ResourceManager.GetString("LblPharmacy", resourceCulture);
            }
        }
        
        public static string LblPhone {
            get {
                return ResourceManager.GetString("LblPhone", resourceCulture);
            }
        }
        
        public static string LblPhoneNumber {
            get {
                return ResourceManager.GetString("LblPhoneNumber", resourceCulture);
            }
        }
        
        public static string LblPhysiotherapist {
            get {
                return ResourceManager.GetString("LblPhysiotherapist", resourceCulture);
            }
        }
        
        public static string LblPoliceMessage {
            get {
                return ResourceManager.GetString("LblPoliceMessage", resourceCulture);
            }
        }
        
        public static string LblPoliceNumber {
            get {
                return ResourceManager.GetString("LblPoliceNumber", resourceCulture);
            }
        }
        
        public static string LblPoliceTitle {
            get {
                return ResourceManager.GetString("LblPoliceTitle", resourceCulture);
            }
        }
        
        public static string LblPolicy {
            get {
                return ResourceManager.GetString("LblPolicy", resourceCulture);
            }
        }
        
        public static string LblPreventionFood {
            get {
                return ResourceManager.GetString("LblPreventionFood", resourceCulture);
            }
        }
        
        public static string LblPreventionFoodLink {
            get {
                return ResourceManager.GetString("LblPreventionFoodLink", resourceCulture);
            }
        }
        
        public static string LblPreventionTabac {
            get {
                return ResourceManager.GetString("LblPreventionTabac", resourceCulture);
            }
        }
        
        public static string LblPreventionTabacLink {
            get {
                return ResourceManager.GetString("LblPreventionTabacLink", resourceCulture);
            }
        }
        
        public static string LblPreventionTitle {
            get {
                return ResourceManager.GetString("LblPreventionTitle", resourceCulture);
            }
        }
        
        public static string LblPsychiatry {
            get {
                return ResourceManager.GetString("LblPsychiatry", resourceCulture);
            }
        }
        
        public static string Lblradiology {
            get {
                return ResourceManager.GetString("Lblradiology", resourceCulture);
            }
        }
        
        public static string LblRealCostsAmount {
            get {
                return ResourceManager.GetString("LblRealCostsAmount", resourceCulture);
            }
        }
        
        public static string LblRecipients {
            get {
                return ResourceManager.GetString("LblRecipients", resourceCulture);
            }
        }
        
        public static string LblRefractiveSurgery {
            get {
                return ResourceManager.GetString("LblRefractiveSurgery", resourceCulture);
            }
        }
        
        public static string LblRequestCertificate {
            get {
                return ResourceManager.GetString("LblRequestCertificate", resourceCulture);
            }
        }
        
        public static string LblSamuMessage {
            get {
                return ResourceManager.GetString("LblSamuMessage", resourceCulture);
            }
        }
        
        public static string LblSamuNumber {
            get {
                return ResourceManager.GetString("LblSamuNumber", resourceCulture);
            }
        }
        
        public static string LblSamuTitle {
            get {
                return ResourceManager.GetString("LblSamuTitle", resourceCulture);
            }
        }
        
        public static string LblSaturday {
            get {
                return ResourceManager.GetString("LblSaturday", resourceCulture);
            }
        }
        
        public static string LblSearchHospital {
            get {
                return ResourceManager.GetString("LblSearchHospital", resourceCulture);
            }
        }
        
        public static string LblSearchHospitalText {
            get {
                return ResourceManager.GetString("LblSearchHospitalText", resourceCulture);
            }
        }
        
        public static string LblSections {
            get {
                return ResourceManager.GetString("LblSections", resourceCulture);
            }
        }
        
        public static string LblSmartTravellerLink {
            get {
                return ResourceManager.GetString("LblSmartTravellerLink", resourceCulture);
            }
        }
        
        public static string LblSmartTravellerText {
            get {
                return ResourceManager.GetString("LblSmartTravellerText", resourceCulture);
            }
        }
        
        public static string LblSocialSecurityAmount {
            get {
                return ResourceManager.GetString("LblSocialSecurityAmount", resourceCulture);
            }
        }
        
        public static string LblSSNumber {
            get {
                return ResourceManager.GetString("LblSSNumber", resourceCulture);
            }
        }
        
        public static string LblStatement {
            get {
                return ResourceManager.GetString("LblStatement", resourceCulture);
            }
        }
        
        public static string LblSubscribeStatements {
            get {
                return ResourceManager.GetString("LblSubscribeStatements", resourceCulture);
            }
        }
        
        public static string LblSunday {
            get {
                return ResourceManager.GetString("LblSunday", resourceCulture);
            }
        }
        
        public static string LblSurgicalHospitalization {
            get {
                return ResourceManager.GetString("LblSurgicalHospitalization", resourceCulture);
            }
        }
        
        public static string LblThursday {
            get {
                return ResourceManager.GetString("LblThursday", resourceCulture);
            }
        }
        
        public static string LblTo {
            get {
                return ResourceManager.GetString("LblTo", resourceCulture);
            }
        }
        
        public static string LblTPCardRequest {
            get {
                return ResourceManager.GetString("LblTPCardRequest", resourceCulture);
            }
        }
        
        public static string LblTPCardRequestMessage {
            get {
                return ResourceManager.GetString("LblTPCardRequestMessage", resourceCulture);
            }
        }
        
        public static string LblTPCardRequestTitle {
            get {
                return ResourceManager.GetString("LblTPCardRequestTitle", resourceCulture);
            }
        }
        
        public static string LblTripAdvicesLink {
            get {
                return ResourceManager.GetString("LblTripAdvicesLink", resourceCulture);
            }
        }
        
        public static string LblTripAdvicesText {
            get {
                return ResourceManager.GetString("LblTripAdvicesText", resourceCulture);
            }
        }
        
        public static string LblTripCfe {
            get {
                return ResourceManager.GetString("LblTripCfe", resourceCulture);
            }
        }
        
        public static string LblTripCfeLink {
            get {
                return ResourceManager.GetString("LblTripCfeLink", resourceCulture);
            }
        }
        
        public static string LblTripExpat {
            get {
                return ResourceManager.GetString("LblTripExpat", resourceCulture);
            }
        }
        
        public static string LblTripGouv {
            get {
                return ResourceManager.GetString("LblTripGouv", resourceCulture);
            }
        }
        
        public static string LblTripGouvLink {
            get {
                return ResourceManager.GetString("LblTripGouvLink", resourceCulture);
            }
        }
        
        public static string LblTripTitle {
            get {
                return ResourceManager.GetString("LblTripTitle", resourceCulture);
            }
        }
        
        public static string LblTuesday {
            get {
                return ResourceManager.GetString("LblTuesday", resourceCulture);
            }
        }
        
        public static string LblUsefulLinks {
            get {
                return ResourceManager.GetString("LblUsefulLinks", resourceCulture);
            }
        }
        
        public static string LblVersion {
            get {
                return ResourceManager.GetString("LblVersion", resourceCulture);
            }
        }
        
        public static string LblVoicelessEmergencyMessage {
            get {
                return ResourceManager.GetString("LblVoicelessEmergencyMessage", resourceCulture);
            }
        }
        
        public static string LblVoicelessEmergencyNumber {
            get {
                return ResourceManager.GetString("LblVoicelessEmergencyNumber", resourceCulture);
            }
        }
        
        public static string LblVoicelessEmergencyTitle {
            get {
                return ResourceManager.GetString("LblVoicelessEmergencyTitle", resourceCulture);
            }
        }
        
        public static string LblWesdenay {
            get {
                return ResourceManager.GetString("LblWesdenay", resourceCulture);
            }
        }
        
        public static string LblWorldOfExpatLink {
            get {
                return ResourceManager.GetString("LblWorldOfExpatLink", resourceCulture);
            }
        }
        
        public static string LblWorldOfExpatText {
            get {
                return ResourceManager.GetString("LblWorldOfExpatText", resourceCulture);
            }
        }
        
        public static string LblYear {
            get {
                return ResourceManager.GetString("LblYear", resourceCulture);
            }
        }
        
        public static string LblYes {
            get {
                return ResourceManager.GetString("LblYes", resourceCulture);
            }
        }
        
        public static string LblZip {
            get {
                return ResourceManager.GetString("LblZip", resourceCulture);
            }
        }
        
        public static string MaternityWithCesarean {
            get {
                return ResourceManager.GetString("MaternityWithCesarean", resourceCulture);
            }
        }
        
        public static string MsgAppDown {
            get {
                return ResourceManager.GetString("MsgAppDown", resourceCulture);
            }
        }
        
        public static string MsgAppDownWeekEnd {
            get {
                return ResourceManager.GetString("MsgAppDownWeekEnd", resourceCulture);
            }
        }
        
        public static string MsgAuthenticationFailed {
            get {
                return ResourceManager.GetString("MsgAuthenticationFailed", resourceCulture);
            }
        }
        
        public static string MsgBank {
            get {
                return ResourceManager.GetString("MsgBank", resourceCulture);
            }
        }
        
        public static string MsgCameraPermission {
            get {
                return ResourceManager.GetString("MsgCameraPermission", resourceCulture);
            }
        }
        
        public static string MsgCardLoading {
            get {
                return ResourceManager.GetString("MsgCardLoading", resourceCulture);
            }
        }
        
        public static string MsgCertificateImpossible {
            get {
                return ResourceManager.GetString("MsgCertificateImpossible", resourceCulture);
            }
        }
        
        public static string MsgComingSoon {
            get {
                return ResourceManager.GetString("MsgComingSoon", resourceCulture);
            }
        }
        
        public static string MsgDocumentNotAvailable {
            get {
                return ResourceManager.GetString("MsgDocumentNotAvailable", resourceCulture);
            }
        }
        
        public static string MsgDowloadDown {
            get {
                return ResourceManager.GetString("MsgDowloadDown", resourceCulture);
            }
        }
        
        public static string MsgEmailFormat {
            get {
                return ResourceManager.GetString("MsgEmailFormat", resourceCulture);
            }
        }
        
        public static string MsgEmailNotification {
            get {
                return ResourceManager.GetString("MsgEmailNotification", resourceCulture);
            }
        }
        
        public static string MsgEmailNotification2 {
            get {
                return ResourceManager.GetString("MsgEmailNotification2", resourceCulture);
            }
        }
        
        public static string MsgEmailRequired {
            get {
                return ResourceManager.GetString("MsgEmailRequired", resourceCulture);
            }
        }
        
        public static string MsgEStatements {
            get {
                return ResourceManager.GetString("MsgEStatements", resourceCulture);
            }
        }
        
        public static string MsgEStatements1 {
            get {
                return ResourceManager.GetString("MsgEStatements1", resourceCulture);
            }
        }
        
        public static string MsgEStatements2 {
            get {
                return ResourceManager.GetString("MsgEStatements2", resourceCulture);
            }
        }
        
        public static string MsgEStatements3 {
            get {
                return ResourceManager.GetString("MsgEStatements3", resourceCulture);
            }
        }
        
        public static string MsgEstatementsMax {
            get {
                return ResourceManager.GetString("MsgEstatementsMax", resourceCulture);
            }
        }
        
        public static string MsgEstatementsMin {
            get {
                return ResourceManager.GetString("MsgEstatementsMin", resourceCulture);
            }
        }
        
        public static string MsgEstatementsNoStatement {
            get {
                return ResourceManager.GetString("MsgEstatementsNoStatement", resourceCulture);
            }
        }
        
        public static string MsgIncorrectFax {
            get {
                return ResourceManager.GetString("MsgIncorrectFax", resourceCulture);
            }
        }
        
        public static string MsgIncorrectPhone {
            get {
                return ResourceManager.GetString("MsgIncorrectPhone", resourceCulture);
            }
        }
        
        public static string MsgIncorrectZip {
            get {
                return ResourceManager.GetString("MsgIncorrectZip", resourceCulture);
            }
        }
        
        public static string MsgInternetNotAvailable {
            get {
                return ResourceManager.GetString("MsgInternetNotAvailable", resourceCulture);
            }
        }
        
        public static string MsgLocalisation {
            get {
                return ResourceManager.GetString("MsgLocalisation", resourceCulture);
            }
        }
        
        public static string MsgLocalizationDisabled {
            get {
                return ResourceManager.GetString("MsgLocalizationDisabled", resourceCulture);
            }
        }
        
        public static string MsgMaxSizeFiles {
            get {
                return ResourceManager.GetString("MsgMaxSizeFiles", resourceCulture);
            }
        }
        
        public static string MsgMembershipImpossible {
            get {
                return ResourceManager.GetString("MsgMembershipImpossible", resourceCulture);
            }
        }
        
        public static string MsgNoMail {
            get {
                return ResourceManager.GetString("MsgNoMail", resourceCulture);
            }
        }
        
        public static string MsgNoPratician {
            get {
                return ResourceManager.GetString("MsgNoPratician", resourceCulture);
            }
        }
        
        public static string MsgNoReimbursement {
            get {
                return ResourceManager.GetString("MsgNoReimbursement", resourceCulture);
            }
        }
        
        public static string MsgRadiationImpossible {
            get {
                return ResourceManager.GetString("MsgRadiationImpossible", resourceCulture);
            }
        }
        
        public static string MsgRequired {
            get {
                return ResourceManager.GetString("MsgRequired", resourceCulture);
            }
        }
        
        public static string MsgServiceDown {
            get {
                return ResourceManager.GetString("MsgServiceDown", resourceCulture);
            }
        }
        
        public static string MsgSessionEnd {
            get {
                return ResourceManager.GetString("MsgSessionEnd", resourceCulture);
            }
        }
        
        public static string MsgSuccefullyChangeAddress {
            get {
                return ResourceManager.GetString("MsgSuccefullyChangeAddress", resourceCulture);
            }
        }
        
        public static string MsgSuccefullyChangePassword {
            get {
                return ResourceManager.GetString("MsgSuccefullyChangePassword", resourceCulture);
            }
        }
        
        public static string MsgSuccefullyDownload {
            get {
                return ResourceManager.GetString("MsgSuccefullyDownload", resourceCulture);
            }
        }
        
        public static string MsgSuccefullyRequestCertificate {
            get {
                return ResourceManager.GetString("MsgSuccefullyRequestCertificate", resourceCulture);
            }
        }
        
        public static string MsgSuccefullySent {
            get {
                return ResourceManager.GetString("MsgSuccefullySent", resourceCulture);
            }
        }
        
        public static string MsgSuccefullyTPCardRequest {
            get {
                return ResourceManager.GetString("MsgSuccefullyTPCardRequest", resourceCulture);
            }
        }
        
        public static string MsgTpCardNotAvailable {
            get {
                return ResourceManager.GetString("MsgTpCardNotAvailable", resourceCulture);
            }
        }
        
        public static string MsgUnauthorizedVersion {
            get {
                return ResourceManager.GetString("MsgUnauthorizedVersion", resourceCulture);
            }
        }
        
        public static string MsgUnknownEmail {
            get {
                return ResourceManager.GetString("MsgUnknownEmail", resourceCulture);
            }
        }
        
        public static string PlhEmail {
            get {
                return ResourceManager.GetString("PlhEmail", resourceCulture);
            }
        }
        
        public static string SwitchEmailNotification {
            get {
                return ResourceManager.GetString("SwitchEmailNotification", resourceCulture);
            }
        }
        
        public static string SwitchEstatement {
            get {
                return ResourceManager.GetString("SwitchEstatement", resourceCulture);
            }
        }
        
        public static string SwitchThirdParty {
            get {
                return ResourceManager.GetString("SwitchThirdParty", resourceCulture);
            }
        }
        
        public static string SwithThirdReimbursements {
            get {
                return ResourceManager.GetString("SwithThirdReimbursements", resourceCulture);
            }
        }
        
        public static string TitlePopupAlert {
            get {
                return ResourceManager.GetString("TitlePopupAlert", resourceCulture);
            }
        }
        
        public static string TitlePopupInfo {
            get {
                return ResourceManager.GetString("TitlePopupInfo", resourceCulture);
            }
        }
        
        public static string TitlePopupSession {
            get {
                return ResourceManager.GetString("TitlePopupSession", resourceCulture);
            }
        }
        
        public static string BtnDisplay {
            get {
                return ResourceManager.GetString("BtnDisplay", resourceCulture);
            }
        }
        
        public static string MsgNoTpCardForMember {
            get {
                return ResourceManager.GetString("MsgNoTpCardForMember", resourceCulture);
            }
        }
        
        public static string BtnMenuMentions {
            get {
                return ResourceManager.GetString("BtnMenuMentions", resourceCulture);
            }
        }
        
        public static string MsgCantSendCard {
            get {
                return ResourceManager.GetString("MsgCantSendCard", resourceCulture);
            }
        }
        
        public static string LblMsgBank2 {
            get {
                return ResourceManager.GetString("LblMsgBank2", resourceCulture);
            }
        }
        
        public static string LblMsgBank3 {
            get {
                return ResourceManager.GetString("LblMsgBank3", resourceCulture);
            }
        }
        
        public static string BtnCancel {
            get {
                return ResourceManager.GetString("BtnCancel", resourceCulture);
            }
        }
        
        public static string LblLastUpdate {
            get {
                return ResourceManager.GetString("LblLastUpdate", resourceCulture);
            }
        }
        
        public static string LblMsgBank1 {
            get {
                return ResourceManager.GetString("LblMsgBank1", resourceCulture);
            }
        }
        
        public static string MsgCantSendCourrierCarteTP {
            get {
                return ResourceManager.GetString("MsgCantSendCourrierCarteTP", resourceCulture);
            }
        }
        
        public static string MsgStoragePermission {
            get {
                return ResourceManager.GetString("MsgStoragePermission", resourceCulture);
            }
        }
        
        public static string MsgAcceoPermission {
            get {
                return ResourceManager.GetString("MsgAcceoPermission", resourceCulture);
            }
        }
        
        public static string BtnFirstLogin {
            get {
                return ResourceManager.GetString("BtnFirstLogin", resourceCulture);
            }
        }
        
        public static string ExpiredPasswordLearnMore {
            get {
                return ResourceManager.GetString("ExpiredPasswordLearnMore", resourceCulture);
            }
        }
        
        public static string ExpiredPasswordMessage {
            get {
                return ResourceManager.GetString("ExpiredPasswordMessage", resourceCulture);
            }
        }
        
        public static string ExpiredPasswordTitle {
            get {
                return ResourceManager.GetString("ExpiredPasswordTitle", resourceCulture);
            }
        }
        
        public static string MsgCantPrintCourrierCarteTP {
            get {
                return ResourceManager.GetString("MsgCantPrintCourrierCarteTP", resourceCulture);
            }
        }
        
        public static string MsgImageResize {
            get {
                return ResourceManager.GetString("MsgImageResize", resourceCulture);
            }
        }
        
        public static string LblForm {
            get {
                return ResourceManager.GetString("LblForm", resourceCulture);
            }
        }
        
        public static string MyProfile {
            get {
                return ResourceManager.GetString("MyProfile", resourceCulture);
            }
        }
        
        public static string MyProfile_email {
            get {
                return ResourceManager.GetString("MyProfile_email", resourceCulture);
            }
        }
        
        public static string MyProfile_language {
            get {
                return ResourceManager.GetString("MyProfile_language", resourceCulture);
            }
        }
        
        public static string MyProfile_language_select {
            get {
                return ResourceManager.GetString("MyProfile_language_select", resourceCulture);
            }
        }
        
        public static string MyProfile_language_text {
            get {
                return ResourceManager.GetString("MyProfile_language_text", resourceCulture);
            }
        }
        
        public static string MyProfile_language_title {
            get {
                return ResourceManager.GetString("MyProfile_language_title", resourceCulture);
            }
        }
        
        public static string MyProfile_password {
            get {
                return ResourceManager.GetString("MyProfile_password", resourceCulture);
            }
        }
        
        public static string MyProfile_text {
            get {
                return ResourceManager.GetString("MyProfile_text", resourceCulture);
            }
        }
        
        public static string MyProfile_title {
            get {
                return ResourceManager.GetString("MyProfile_title", resourceCulture);
            }
        }
        
        public static string Authentication_biometric {
            get {
                return ResourceManager.GetString("Authentication_biometric", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_F003 {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_F003", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_F003_title {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_F003_title", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_F004 {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_F004", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_F004_title {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_F004_title", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_success {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_success", resourceCulture);
            }
        }
        
        public static string MyProfile_language_msg_success_title {
            get {
                return ResourceManager.GetString("MyProfile_language_msg_success_title", resourceCulture);
            }
        }
        
        public static string All_required {
            get {
                return ResourceManager.GetString("All_required", resourceCulture);
            }
        }
        
        public static string BtnPrint {
            get {
                return ResourceManager.GetString("BtnPrint", resourceCulture);
            }
        }
        
        public static string Auth_carteTP_biometrie {
            get {
                return ResourceManager.GetString("Auth_carteTP_biometrie", resourceCulture);
            }
        }
        
        public static string Formulaire_extension {
            get {
                return ResourceManager.GetString("Formulaire_extension", resourceCulture);
            }
        }
        
        public static string LblPsy {
            get {
                return ResourceManager.GetString("LblPsy", resourceCulture);
            }
        }
        
        public static string MsgRoot {
            get {
                return ResourceManager.GetString("MsgRoot", resourceCulture);
            }
        }
        
        public static string LblPartnerShort {
            get {
                return ResourceManager.GetString("LblPartnerShort", resourceCulture);
            }
        }
        
        public static string BtnSignUp {
            get {
                return ResourceManager.GetString("BtnSignUp", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_E001 {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_E001", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_E001_title {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_E001_title", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F001 {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F001", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F001_title {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F001_title", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F002 {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F002", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F002_title {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F002_title", resourceCulture);
            }
        }
        
        public static string LblHospitalization {
            get {
                return ResourceManager.GetString("LblHospitalization", resourceCulture);
            }
        }
        
        public static string LblInsurer {
            get {
                return ResourceManager.GetString("LblInsurer", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F004_confirm {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F004_confirm", resourceCulture);
            }
        }
        
        public static string MyProfile_email_msg_F004_cancel {
            get {
                return ResourceManager.GetString("MyProfile_email_msg_F004_cancel", resourceCulture);
            }
        }
    }
}

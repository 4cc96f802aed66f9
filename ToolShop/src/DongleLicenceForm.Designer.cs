using System;
using System.Windows.Forms;
using CaldaRen;

public sealed class DongleLicenceForm : System.Windows.Forms.Form
{
    private System.Collections.Generic.Dictionary<string, string> licenses;
	private string[] dongleInfo;
	private string licenseFileName;
	private int handleID;
	public bool ReadFailed;
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.TextBox TargetPathBox;
    private System.Windows.Forms.GroupBox assignedDirGroup;
    private System.Windows.Forms.TextBox textLicensesOk;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.GroupBox groupBoxLicense;
    public System.Windows.Forms.TextBox DescriptionBox;
    private System.Windows.Forms.ListBox licensedModules;
    private System.Windows.Forms.GroupBox groupBoxLicensedModules;
    private System.Windows.Forms.Button buttonViewLicense;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.GroupBox groupBoxDemoInfo;
    private System.Windows.Forms.TextBox textBoxCurrentDongle;
    private System.Windows.Forms.Label labelDongleSerial;
    private System.Windows.Forms.Label labelDaysRemaining;
    private System.Windows.Forms.TextBox textBoxEvalPeriodEnd;
    private System.Windows.Forms.MaskedTextBox maskedTextBoxDongleDate;
    private System.Windows.Forms.Label labelDongleDate;
    private System.Windows.Forms.Button readLicenseButton;
    public DongleLicenceForm(int dongleSerialParm, System.Collections.Generic.IDictionary<int,int> dongleSerialListParm)
    {
        InitializeComponent();
        this.licenses = new System.Collections.Generic.Dictionary<string, string>();
		this.dongleInfo =  new string[3];
		this.licenseFileName = null;
		this.handleID = -1;
		CaldaRen.LicenceSecurity.CurrentDongleSerial = dongleSerialParm;
		CaldaRen.LicenceSecurity.CurrentDongleSerialList = dongleSerialListParm;
    }
    private void DongleLicenceForm_Load(object sender, System.EventArgs e)
    {
        string currentLicenseFile = CaldaRen.LicenceSecurity.CurrentLicenseFile;
        if( (currentLicenseFile != null) && ( currentLicenseFile.Length > 0 ) )
        {
		    licenseFileName = currentLicenseFile;
			ReadLicenseFromFile(licenseFileName, false);
			Application.DoEvents();
		}
		else
		{
			this.readLicenseButton.Enabled = false;
			this.dongleInfo = CaldaRen.LicenceSecurity.ReadDongleInfo( CaldaRen.LicenceSecurity.CurrentDongleSerial );
            this.textBoxCurrentDongle.Text = this.dongleInfo[0];
            this.maskedTextBoxDongleDate.Text = this.dongleInfo[2];
            this.textBoxEvalPeriodEnd.Text = this.dongleInfo[1];
        }
    }
    
    private void ReadLicenseFromFile(string fileName, bool newLicense)
    {
        try
        {
			System.Collections.Generic.Dictionary<string, string> licences = CaldaRen.LicenceSecurity.ReadPCLicence(fileName);
			if( licences.Count < 1 )
			{
				// licencia sin licencias
				ArtMessageBox.MessageBoxEx.Show("Licencia inválida." + Environment.NewLine +
                	"La licencia guardada en el archivo:" + fileName,
                    "Copiando Licencias", MessageBoxButtons.OK );
			}
			else
			{
				foreach(System.Collections.Generic.KeyValuePair<string, string> kv in licences)
				{
                	if(LicenceSecurity.IsValidLicence(CaldaRen.LicenceSecurity.CurrentDongleSerial, kv.Value))
					{
						this.licenses = LicenceSecurity.ReadDongleLicences( CaldaRen.LicenceSecurity.CurrentDongleSerial );
						this.dongleInfo = CaldaRen.LicenceSecurity.ReadDongleInfo( CaldaRen.LicenceSecurity.CurrentDongleSerial );
						break;
					}
					else
					{
						throw new System.IO.InvalidDataException( "Licencia no válida para la llave identificada." );
					}
				}
				if(licenses.Count < 1)
				{
					ArtMessageBox.MessageBoxEx.Show("No hay licencias de módulos copiadas en la llave." + Environment.NewLine +
                    	"Primero copie las licencias en la llave. Contacte a su administrador parra obtener una licencia.",
						"Copiando Licencias", MessageBoxButtons.OK );
				}
				else
				{
					this.textBoxCurrentDongle.Text = this.dongleInfo[0];
            		this.maskedTextBoxDongleDate.Text = this.dongleInfo[2];
            		this.textBoxEvalPeriodEnd.Text = this.dongleInfo[1];
                    foreach(System.Collections.Generic.KeyValuePair<string, string> kv in licenses)
                    {
						string license = licenses[kv.Key];
						if(newLicense)
						{
							if(!LicenceSecurity.IsValidDongleLicence( CaldaRen.LicenceSecurity.CurrentDongleSerial, license ))
								throw new System.IO.InvalidDataException("Licencia no válida para la llave identificada.");
						}
						if(!this.licensedModules.Items.Contains(kv.Key))
							this.licensedModules.Items.Add(kv.Key);
					}
					if(newLicense)
					{
						string fileName2, filePath, newFilePath, siFilePath;
						fileName2 = fileName.Substring(fileName.LastIndexOf("\\")+1);
						newFilePath = null;
						if( this.licenseFileName == null )
						{
							filePath = SettingsData.Globals.ToolShopDir;
							if(filePath[filePath.Length-1] != '\\')
								filePath += "\\";
							this.licenseFileName = filePath + fileName2;
							newFilePath = fileName2;
						}
						else
						{
							newFilePath = this.licenseFileName.Substring(this.licenseFileName.LastIndexOf("\\") +1 );
						}
						siFilePath = fileName.Substring(0, fileName.LastIndexOf("\\") +1 );
						string newLicenseFileName = this.licenseFileName.Substring(0, this.licenseFileName.LastIndexOf("\\") +1 );
						try
						{
							// mismo nombre en distinto directorio copiar
							if( string.Compare(fileName2,newFilePath,true) == 0 && string.Compare(siFilePath,newLicenseFileName,true) != 0)
							{
								System.IO.File.Copy(fileName, this.licenseFileName, true);
							}
							// distinto nombre y distinto directorio copiar
							else if( string.Compare(fileName2,newFilePath,true) != 0 && string.Compare(siFilePath,newLicenseFileName,true) != 0)
							{
								System.IO.File.Copy(fileName, this.licenseFileName, true);
							}
							// distinto nombre en el mismo directorio copiar
							else if( string.Compare(fileName2,newFilePath,true) != 0 && string.Compare(siFilePath,newLicenseFileName,true) == 0)
							{
								System.IO.File.Copy(fileName, this.licenseFileName, true);
							}
							TargetPathBox.Text = this.licenseFileName;
						}
						catch(System.IO.IOException ioe)
						{
							ArtMessageBox.MessageBoxEx.Show( "Copiando Licencia." + Environment.NewLine +
								ioe.Message + Environment.NewLine +
				            	"Copiando la licencia:" + fileName + Environment.NewLine +
				             	"Al archivo: " + this.licenseFileName, "Copiando Licencias",
				             	MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
					}
					else
					{
						TargetPathBox.Text = this.licenseFileName;
					}
				}
            }
        }
        catch(System.IO.InvalidDataException ide)
        {
            ArtMessageBox.MessageBoxEx.Show("Licencia inválida:" +  Environment.NewLine + ide.Message,
                "Copiando Licencias", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch(System.ArgumentNullException nee)
        {
            ArtMessageBox.MessageBoxEx.Show("Copiando la licencia." + Environment.NewLine +
                nee.Message, "Copiando Licencias", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        catch(System.ArgumentException ae)
        {
            ArtMessageBox.MessageBoxEx.Show("No se ha seleccionado un nombre de archivo" + Environment.NewLine +
                ae.Message, "Copiando Licencias", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
	private void maskedTextBoxDongleDate_KeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
    {
		char keyChar  = (char)e.KeyCode;
		switch(keyChar)
        {
			default:
			{
				if( (keyChar < '0' ) || (keyChar > '9') )
				{
						e.SuppressKeyPress = true;
						e.Handled = true;
				}
			} break;
			case 'A':case 'B':case 'C':case 'D':case 'E':case 'F':
            case 'a':case 'b':case 'c':case 'd':case 'e':case 'f': break;
			case (char)Keys.Back: break;// borrar
        }
    }
    private void OpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
        System.ArgumentException ae = null;
		System.Windows.Forms.OpenFileDialog fileDialogLic = (System.Windows.Forms.OpenFileDialog)sender;
    	string deviceName;
    	int errorCode = LicenceSecurity.Open( this.handleID, out deviceName);
		if( errorCode >= 0 )
		{
    		LicenceActivationForm licenceDateDialog = null;
    		this.ReadFailed = false;
			if((System.IO.Path.GetExtension( fileDialogLic.FileName ).ToLower() ==
				LicenceSecurity.NetworkLicenceFilter.ToLower()) || 
				(System.IO.Path.GetExtension( fileDialogLic.FileName ).ToLower() !=
				LicenceSecurity.NetworkLicenceFilter.ToLower() &&
				System.IO.Path.GetExtension( fileDialogLic.FileName ).ToLower() !=
				LicenceSecurity.PCLicenceFilter.ToLower()) )
			{
    			licenceDateDialog = new LicenceActivationForm(this.handleID,
			                                              LicenceSecurity.CurrentDongleSerial,
			                                              System.IO.Path.GetExtension(
			                                                  fileDialogLic.FileName).ToLower() == LicenceSecurity.NetworkLicenceFilter.ToLower(),
                                                          this
			                                             );
				if(licenceDateDialog.ShowDialog( this ) == DialogResult.Cancel)
				{
    				LicenceSecurity.Close( this.handleID );
    				e.Cancel = true;
    				return;
				}
			}
			if(!this.ReadFailed)
			{
				System.Exception ex = null;
    			byte[] fileData = new byte[0];
	    		try
    			{
    				byte[] fileDataTmp = System.IO.File.ReadAllBytes( fileDialogLic.FileName );
	    			fileData = fileDataTmp;
    			}
    			catch(System.ArgumentException aff) { ae = aff; this.ReadFailed = true; ex = aff; }
    			catch(System.IO.IOException iew) { this.ReadFailed = true; ex = iew; }
    			catch(System.UnauthorizedAccessException uaex) { this.ReadFailed = true; ex = uaex; }
    			catch(System.NotSupportedException nse) { this.ReadFailed = true; ex = nse; }
    			catch(System.Security.SecurityException sex) { this.ReadFailed = true; ex = sex; }
				if(!this.ReadFailed)
				{
					// en fileData esta el contenido
    				if(System.IO.Path.GetExtension( fileDialogLic.FileName ).ToLower() == LicenceSecurity.NetworkLicenceFilter.ToLower())
    				{
    					int recordID = licenceDateDialog.GetLicenceCode();
    					errorCode = LicenceSecurity.SetCurrentFile(this.handleID, recordID);
		    			if(errorCode == 0)
			    		{
    						errorCode = LicenceSecurity.RemoveFile(this.handleID, recordID);
				    		if(errorCode != 0)
					    	{
		                		LicenceSecurity.Close(this.handleID);
        		        		e.Cancel = true;
								string eMessage = LicenceSecurity.GetDongleErrorMessage(errorCode);
								string errorCodeMessage = "Error código: "  + errorCode.ToString("X8") + " en la llave estadounidense";
								string fMessage = string.Format("Abriendo Archivo: {0}",fileDialogLic.FileName) +
									  ".\n" + "La licencia guardada en este archivo no pudo ser borrada de la llave." + Environment.NewLine +
									  " " + (eMessage == null ? errorCodeMessage : eMessage + " " + errorCodeMessage );
                                ArtMessageBox.MessageBoxEx.Show(fMessage,"LaunchForm");
                                return;
           					}
						}
                        int recordSize = fileData.Length;
                        errorCode = LicenceSecurity.CreateFile(this.handleID,
						                                       recordID,
						                                       255,
						                                       144,
						                                       recordSize,
						                                       recordID.ToString(System.Globalization.CultureInfo.CurrentCulture),
						                                       "");
		    			if(errorCode == 0)
			    		{
    						errorCode = LicenceSecurity.WriteFile(this.handleID, recordSize, 0, fileData);
				    		if(errorCode == 0)
					    	{
        						ArtMessageBox.MessageBoxEx.Show("Licencia salvada en la llave.", "LaunchForm", MessageBoxButtons.OK);
							    e.Cancel = false;
					    	}
					    	else
					    	{
								string eMessage = LicenceSecurity.GetDongleErrorMessage(errorCode);
								string errorCodeMessage = "Error código: "  + errorCode.ToString("X8") + " en la llave estadounidense";
								string fMessage = string.Format("Abriendo Archivo: {0}", fileDialogLic.FileName) +
									".\n" + "Error escribiendo la licencia en la llave." + Environment.NewLine +
									" " + (eMessage == null ? errorCodeMessage : eMessage + " " + errorCodeMessage );
                                ArtMessageBox.MessageBoxEx.Show(fMessage, "LaunchForm");
						    	e.Cancel = true;
					    	}
						}
				    	else
				    	{
							string eMessage = LicenceSecurity.GetDongleErrorMessage(errorCode);
							string errorCodeMessage = "Error código: "  + errorCode.ToString("X8") + " en la llave estadounidense";
							string fMessage = string.Format("Abriendo Archivo: {0}", fileDialogLic.FileName) +
								".\n" + "No se creó correctamente el archivo de licencia." + Environment.NewLine +
								" " + (eMessage == null ? errorCodeMessage : eMessage + " " + errorCodeMessage );
                            ArtMessageBox.MessageBoxEx.Show(fMessage, "LaunchForm");
				    		e.Cancel = true;
				    	}
				    }
				    else
				    {
						errorCode = LicenceSecurity.PlainTextFile(this.handleID, fileData);
						if(errorCode >= 0)
						{
							LicenceSecurity.Close(this.handleID);
							this.dongleInfo = CaldaRen.LicenceSecurity.ReadDongleInfo( CaldaRen.LicenceSecurity.CurrentDongleSerial );
							this.textBoxCurrentDongle.Text = this.dongleInfo[0];
				            this.maskedTextBoxDongleDate.Text = this.dongleInfo[2];
				            this.textBoxEvalPeriodEnd.Text = this.dongleInfo[1];
	        				ArtMessageBox.MessageBoxEx.Show("Licencia salvada en la llave.", "LaunchForm", MessageBoxButtons.OK);
							e.Cancel = false;
							return;
						}
						else
				    	{
							string eMessage = LicenceSecurity.GetDongleErrorMessage(errorCode);
							string errorCodeMessage = "Error código: "  + errorCode.ToString("X8") + " en la llave estadounidense";
							string fMessage = string.Format("Abriendo Archivo: {0}", fileDialogLic.FileName) +
								".\n" + "Error escribiendo licencia en la llave." + Environment.NewLine +
								" " + (eMessage == null ? errorCodeMessage : eMessage + " " + errorCodeMessage );
                            ArtMessageBox.MessageBoxEx.Show(fMessage, "LaunchForm");
				    		e.Cancel = true;
				    	}
				    }
				}
				else
				{
        			ArtMessageBox. MessageBoxEx.Show(string.Format("Abriendo Archivo: {0}",fileDialogLic.FileName) + Environment.NewLine +
						"Error código: " + ex.GetType().Name + " en la llave estadounidense" + Environment.NewLine +
	        			ex.Message, "LaunchForm", MessageBoxButtons.OK);
    				e.Cancel = true;
				}
			}
			LicenceSecurity.Close( this.handleID );
		}
		else
		{
			string eMessage = LicenceSecurity.GetDongleErrorMessage(errorCode);
			string errorCodeMessage = "Error código: "  + errorCode.ToString("X8") + " en la llave estadounidense";
			string fMessage = string.Format("Abriendo Archivo: {0}", fileDialogLic.FileName) +
				".\n" + "No fue posible abrir la llave." + Environment.NewLine +
				" " + (eMessage == null ? errorCodeMessage : eMessage + " " + errorCodeMessage );
            ArtMessageBox.MessageBoxEx.Show(fMessage, "LaunchForm");
			e.Cancel = true;
		}
	}
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if( this.components != null ) this.components.Dispose();
        }
        base.Dispose( disposing );
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.TargetPathBox = new System.Windows.Forms.TextBox();
        this.assignedDirGroup = new System.Windows.Forms.GroupBox();
        this.textLicensesOk = new System.Windows.Forms.TextBox();
        this.buttonOk = new System.Windows.Forms.Button();
        this.groupBoxLicense = new System.Windows.Forms.GroupBox();
        this.DescriptionBox = new System.Windows.Forms.TextBox();
        this.groupBoxLicensedModules = new System.Windows.Forms.GroupBox();
        this.licensedModules = new System.Windows.Forms.ListBox();
        this.buttonViewLicense = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.groupBoxDemoInfo = new System.Windows.Forms.GroupBox();
        this.readLicenseButton = new System.Windows.Forms.Button();
        this.maskedTextBoxDongleDate = new System.Windows.Forms.MaskedTextBox();
        this.labelDongleDate = new System.Windows.Forms.Label();
        this.textBoxEvalPeriodEnd = new System.Windows.Forms.TextBox();
        this.labelDaysRemaining = new System.Windows.Forms.Label();
        this.textBoxCurrentDongle = new System.Windows.Forms.TextBox();
        this.labelDongleSerial = new System.Windows.Forms.Label();
        this.assignedDirGroup.SuspendLayout();
        this.groupBoxLicense.SuspendLayout();
        this.groupBoxLicensedModules.SuspendLayout();
        this.groupBoxDemoInfo.SuspendLayout();
        this.SuspendLayout();
        // 
        // TargetPathBox
        // 
        this.TargetPathBox.Location = new System.Drawing.Point(6, 18);
        this.TargetPathBox.Name = "assignedDir";
        this.TargetPathBox.ReadOnly = true;
        this.TargetPathBox.Size = new System.Drawing.Size(519, 20);
        this.TargetPathBox.TabIndex = 0;
        // 
        // assignedDirGroup
        // 
        this.assignedDirGroup.Controls.Add( this.TargetPathBox );
        this.assignedDirGroup.Location = new System.Drawing.Point(12, 332);
        this.assignedDirGroup.Name = "assignedDirGroup";
        this.assignedDirGroup.Size = new System.Drawing.Size(531, 47);
        this.assignedDirGroup.TabIndex = 8;
        this.assignedDirGroup.TabStop = false;
        this.assignedDirGroup.Text = "Directorio para las licencias en este equipo";
        // 
        // textLicensesOk
        // 
        this.textLicensesOk.BackColor = System.Drawing.SystemColors.Control;
        this.textLicensesOk.Location = new System.Drawing.Point(18, 11);
        this.textLicensesOk.Multiline = true;
        this.textLicensesOk.Name = "textLicensesOk";
        this.textLicensesOk.Size = new System.Drawing.Size(519, 55);
        this.textLicensesOk.TabIndex = 6;
        this.textLicensesOk.Text = "Si licencia es correcta, oprima el botón Aceptar para empezar a utilizar la aplic" +
    "ación.";
        // 
        // buttonOk
        // 
        this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOk.Location = new System.Drawing.Point(196, 512);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new System.Drawing.Size(80, 22);
        this.buttonOk.TabIndex = 9;
        this.buttonOk.Text = "&Aceptar";
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new System.EventHandler((object sender, System.EventArgs e) => {
            this.Close();
        });
        // 
        // groupBoxLicense
        // 
        this.groupBoxLicense.Controls.Add( this.DescriptionBox );
        this.groupBoxLicense.Location = new System.Drawing.Point(12, 72);
        this.groupBoxLicense.Name = "groupBoxLicense";
        this.groupBoxLicense.Size = new System.Drawing.Size(531, 142);
        this.groupBoxLicense.TabIndex = 7;
        this.groupBoxLicense.TabStop = false;
        this.groupBoxLicense.Text = "Licencia";
        // 
        // DescriptionBox
        // 
        this.DescriptionBox.Location = new System.Drawing.Point(6, 18);
        this.DescriptionBox.Multiline = true;
        this.DescriptionBox.Name = "license";
        this.DescriptionBox.ReadOnly = true;
        this.DescriptionBox.Size = new System.Drawing.Size(519, 118);
        this.DescriptionBox.TabIndex = 0;
        // 
        // groupBoxLicensedModules
        // 
        this.groupBoxLicensedModules.Controls.Add( this.licensedModules );
        this.groupBoxLicensedModules.Location = new System.Drawing.Point(12, 385);
        this.groupBoxLicensedModules.Name = "groupBoxLicensedModules";
        this.groupBoxLicensedModules.Size = new System.Drawing.Size(371, 121);
        this.groupBoxLicensedModules.TabIndex = 4;
        this.groupBoxLicensedModules.TabStop = false;
        this.groupBoxLicensedModules.Text = "Módulos cubiertos en la licencia";
        // 
        // licensedModules
        // 
        this.licensedModules.FormattingEnabled = true;
        this.licensedModules.Location = new System.Drawing.Point(6, 18);
        this.licensedModules.Name = "licensedModules";
        this.licensedModules.Size = new System.Drawing.Size(359, 95);
        this.licensedModules.TabIndex = 0;
        // 
        // buttonViewLicense
        // 
        this.buttonViewLicense.Location = new System.Drawing.Point(389, 437);
        this.buttonViewLicense.Name = "buttonViewLicense";
        this.buttonViewLicense.Size = new System.Drawing.Size(148, 23);
        this.buttonViewLicense.TabIndex = 5;
        this.buttonViewLicense.Text = "Ver información de la licencia.";
        this.buttonViewLicense.UseVisualStyleBackColor = true;
        this.buttonViewLicense.Click += new System.EventHandler((object sender, System.EventArgs e) => {
        	int flIndex = 1;
            System.Windows.Forms.OpenFileDialog myFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			myFileDialog1.InitialDirectory = SettingsData.Globals.ToolShopDir;
            myFileDialog1.Filter = CaldaRen.LicenceSecurity.LicenceFileDialogFilters;
            myFileDialog1.FilterIndex = flIndex;
            myFileDialog1.RestoreDirectory = true;
            if(myFileDialog1.ShowDialog() == DialogResult.OK)
            {
				flIndex = myFileDialog1.FilterIndex;
				if(myFileDialog1.FilterIndex == 1)
				{
					Application.DoEvents();
					ReadLicenseFromFile(myFileDialog1.FileName, true);
				}
            }
            myFileDialog1.Dispose();
        });
        // 
        // buttonCancel
        // 
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(283, 511);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 10;
        this.buttonCancel.Text = "&Cancelar";
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler((object sender, System.EventArgs e) => {
            this.Close();
        });
        // 
        // groupBoxDemoInfo
        // 
        this.groupBoxDemoInfo.Controls.Add( this.readLicenseButton );
        this.groupBoxDemoInfo.Controls.Add( this.maskedTextBoxDongleDate );
        this.groupBoxDemoInfo.Controls.Add( this.labelDongleDate );
        this.groupBoxDemoInfo.Controls.Add( this.textBoxEvalPeriodEnd );
        this.groupBoxDemoInfo.Controls.Add( this.labelDaysRemaining );
        this.groupBoxDemoInfo.Controls.Add( this.labelDongleSerial );
        this.groupBoxDemoInfo.Controls.Add( this.textBoxCurrentDongle );
        this.groupBoxDemoInfo.Location = new System.Drawing.Point(12, 220);
        this.groupBoxDemoInfo.Name = "groupBoxDemoInfo";
        this.groupBoxDemoInfo.Size = new System.Drawing.Size(531, 106);
        this.groupBoxDemoInfo.TabIndex = 11;
        this.groupBoxDemoInfo.TabStop = false;
        this.groupBoxDemoInfo.Text = "Información de la llave";
        // 
        // readLicenseButton
        // 
        this.readLicenseButton.Location = new System.Drawing.Point(377, 72);
        this.readLicenseButton.Name = "readLicenseButton";
        this.readLicenseButton.Size = new System.Drawing.Size(148, 23);
        this.readLicenseButton.TabIndex = 10;
        this.readLicenseButton.Text = "Leer Licencia de llave";
        this.readLicenseButton.UseVisualStyleBackColor = true;
        this.readLicenseButton.Click += new System.EventHandler((object sender, System.EventArgs e) => {
			if(!CaldaRen.LicenceSecurity.CurrentDongleSerialList.ContainsKey(CaldaRen.LicenceSecurity.CurrentDongleSerial))
			{
				throw new System.ApplicationException("En la tabla seriales de identificación de llaves no existe la llave conectada a este equipo");
				}
			this.handleID = CaldaRen.LicenceSecurity.CurrentDongleSerialList[CaldaRen.LicenceSecurity.CurrentDongleSerial];
            System.Windows.Forms.OpenFileDialog myFileDialog = new System.Windows.Forms.OpenFileDialog();
            try
            {
                myFileDialog.Title = "Copiar en la memoria de la llave la licencia escogida.";
                myFileDialog.DefaultExt = CaldaRen.LicenceSecurity.PCLicenceFilter;
                myFileDialog.Filter = CaldaRen.LicenceSecurity.LicenceFileDialogFilters;
                myFileDialog.InitialDirectory = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);
                myFileDialog.FileOk += new System.ComponentModel.CancelEventHandler( OpenFileDialog_FileOk );
                myFileDialog.RestoreDirectory = true;
                myFileDialog.Multiselect = false;
                myFileDialog.CheckPathExists = true;
                myFileDialog.CheckFileExists = true;
                myFileDialog.ShowDialog( this );
            }
            finally
            {
                myFileDialog.Dispose();
            }
        });
        // 
        // maskedTextBoxDongleDate
        // 
        this.maskedTextBoxDongleDate.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
        this.maskedTextBoxDongleDate.Location = new System.Drawing.Point(115, 69);
        this.maskedTextBoxDongleDate.Mask = "##/#/####";
        this.maskedTextBoxDongleDate.Name = "maskedTextBoxDongleDate";
        this.maskedTextBoxDongleDate.ReadOnly = true;
        this.maskedTextBoxDongleDate.Size = new System.Drawing.Size(162, 20);
        this.maskedTextBoxDongleDate.TabIndex = 5;
        this.maskedTextBoxDongleDate.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
        // 
        // labelDongleDate
        // 
        this.labelDongleDate.AutoSize = true;
        this.labelDongleDate.Location = new System.Drawing.Point(6, 72);
        this.labelDongleDate.Name = "labelDongleDate";
        this.labelDongleDate.Size = new System.Drawing.Size(93, 13);
        this.labelDongleDate.TabIndex = 4;
        this.labelDongleDate.Text = "Fecha de la llave:";
        // 
        // textBoxEvalPeriodEnd
        // 
        this.textBoxEvalPeriodEnd.Location = new System.Drawing.Point(115, 43);
        this.textBoxEvalPeriodEnd.Name = "textBoxEvalPeriodEnd";
        this.textBoxEvalPeriodEnd.ReadOnly = true;
        this.textBoxEvalPeriodEnd.Size = new System.Drawing.Size(162, 20);
        this.textBoxEvalPeriodEnd.TabIndex = 3;
        // 
        // labelDaysRemaining
        // 
        this.labelDaysRemaining.AutoSize = true;
        this.labelDaysRemaining.Location = new System.Drawing.Point(6, 46);
        this.labelDaysRemaining.Name = "labelDaysRemaining";
        this.labelDaysRemaining.Size = new System.Drawing.Size(66, 13);
        this.labelDaysRemaining.TabIndex = 2;
        this.labelDaysRemaining.Text = "Vence el día:";
        // 
        // textBoxCurrentDongle
        // 
        this.textBoxCurrentDongle.BackColor = System.Drawing.SystemColors.Control;
        this.textBoxCurrentDongle.Location = new System.Drawing.Point(115, 17);
        this.textBoxCurrentDongle.Name = "textBoxCurrentDongle";
        this.textBoxCurrentDongle.ReadOnly = true;
        this.textBoxCurrentDongle.Size = new System.Drawing.Size(162, 20);
        this.textBoxCurrentDongle.TabIndex = 0;
        // 
        // labelDongleSerial
        // 
        this.labelDongleSerial.AutoSize = true;
        this.labelDongleSerial.Location = new System.Drawing.Point(6, 20);
        this.labelDongleSerial.Name = "labelDongleSerial";
        this.labelDongleSerial.Size = new System.Drawing.Size(85, 13);
        this.labelDongleSerial.TabIndex = 1;
        this.labelDongleSerial.Text = "Llave conectada:";
        // 
        // DongleLicenceForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(555, 543);
        this.ControlBox = false;
        this.Controls.Add( this.groupBoxDemoInfo );
        this.Controls.Add( this.buttonCancel );
        this.Controls.Add( this.assignedDirGroup );
        this.Controls.Add( this.textLicensesOk );
        this.Controls.Add( this.buttonOk );
        this.Controls.Add( this.groupBoxLicense );
        this.Controls.Add( this.groupBoxLicensedModules );
        this.Controls.Add( this.buttonViewLicense );
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LaunchForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Copiando Licencias";
        this.Load += new System.EventHandler( DongleLicenceForm_Load );
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler
        	((object sender, System.Windows.Forms.HelpEventArgs e) => {
        	DongleLicenceForm frm = this;
			System.Windows.Forms.Help.ShowHelp(frm, "SoftwareDevelopment.chm",
				System.Windows.Forms.HelpNavigator.KeywordIndex,
				"Copiando Licencias");
        });
        this.assignedDirGroup.ResumeLayout(false);
        this.assignedDirGroup.PerformLayout();
        this.groupBoxLicense.ResumeLayout(false);
        this.groupBoxLicense.PerformLayout();
        this.groupBoxLicensedModules.ResumeLayout(false);
        this.groupBoxDemoInfo.ResumeLayout( false );
        this.groupBoxDemoInfo.PerformLayout();
        this.ResumeLayout( false );
        this.PerformLayout();
    }
    #endregion
}

/*
 * Registration screen that collects a patient's ID number, password, personal data and sex, checks
 * the ID, then creates a user record and a patient record through the business-layer objects. The
 * save handler checks the required fields and the sex picker, rejects IDs containing a comma or a
 * run of ten 2s, and passes the ID to VerificaIdentificacion. That method picks one of three
 * checksum routines from the third digit. The patient insert is tried only after the user insert
 * succeeds, errors become alerts, and both success and cancel pop back to the navigation root.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Logica;
using Entidades;
using System.Linq;

namespace Presentacion.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrarPage : ContentPage
    {

        /// <summary>
        /// One business-layer instance of each kind lives as long as the page and serves every save
        /// attempt.
        /// </summary>
        PacienteLN pacienteLN = new PacienteLN();
        UsuarioLN usuarioLN = new UsuarioLN();

        public RegistrarPage()
        {
            InitializeComponent();
            // Index 0 is Femenino and 1 is Masculino, and the selected string itself is stored as
            // the patient's sex.
            pickSexo.Items.Add("Femenino");
            pickSexo.Items.Add("Masculino");

        }

        //Boton metodo Guardar Datos  
        private async void BtnGuardar_Clicked(object sender, EventArgs e)
        {
            // The catch blocks below turn failures into alerts, so the handler never lets an
            // exception escape.
            try
            {
                
                // ComprobarCampos runs first, so the picker is checked only when every text field
                // is filled. SelectedIndex is -1 while nothing is chosen.
                if (ComprobarCampos() && pickSexo.SelectedIndex >=0)
                {


                    
                    //verificar que no ingrese comas
                    if (txtCedula.Text.Contains(","))
                    {
                        
                        // A comma is refused here before any digit parsing happens.
                        await DisplayAlert("Mensaje", "En el campo cédula deben ser solo numeros", "Aceptar");
                        return;
                    }

                    //verificar que no ingrese solamente repetido "2222222222"
                    if (txtCedula.Text.Contains("2222222222"))
                    {
                        // Any input that contains ten consecutive 2s is refused, even if its
                        // checksum would pass.
                        await DisplayAlert("Mensaje", "Cedula no válida", "Aceptar");
                        return;
                    }

                    // A false result covers a bad prefix, a failed checksum, a third digit of 7 or
                    // 8, and input shorter than 10 characters.
                    if (VerificaIdentificacion(txtCedula.Text))
                    {
                        // The user gets role 2. If this insert returns false, the patient insert
                        // below is skipped by the short-circuit &&.
                        bool ingresoUsuario = usuarioLN.IngresarUsuario(new Usuario
                        {
                            Cedula = txtCedula.Text,
                            Contrasena = txtContrasena.Text,
                            Roles = 2
                        });

                        // The new id is the highest existing id plus one, or 1 when there are no
                        // patients. For example, existing ids 3 and 7 give 8.
                        bool ingresoPaciente = ingresoUsuario && pacienteLN.IngresarPaciente(new Paciente
                        {
                            Id_paciente = pacienteLN.ListarPaciente().Select(x => x.Id_paciente).DefaultIfEmpty(0).Max() + 1,
                            Cedula_usuario = txtCedula.Text,
                            Nombre_paciente = txtNombre.Text,
                            Apellido_paciente = txtApellido.Text,
                            Direccion_paciente = txtDireccion.Text,
                            Telefono_paciente = txtTelefono.Text,
                            Sexo_paciente = pickSexo.SelectedItem.ToString()        
                        });

                        if (ingresoUsuario && ingresoPaciente)
                        {
                            await DisplayAlert("Mensaje", "Datos guardados, ya puede iniciar sesion", "Aceptar");
                            // The cast requires the page to sit directly inside a NavigationPage;
                            // any other parent throws InvalidCastException, which the general
                            // catch shows as an unexpected error.
                            await ((NavigationPage)Parent).PopToRootAsync();
                            
                        }
                        else if (ingresoUsuario && !ingresoPaciente)
                        {
                            await DisplayAlert("Mensaje", "Error al registar datos", "Aceptar");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Mensaje", "Cedula no válida", "Aceptar");
                        return;
                    }
                    
                }
                else
                {
                    await DisplayAlert("Mensaje", "Llene los campos vacios", "Aceptar");
                }
            }
            catch (NullReferenceException)
            {
                // A field whose Text was never set is null, so the Equals calls in ComprobarCampos
                // throw and end up here.
                await DisplayAlert("Mensaje", "Ingrese los datos", "Aceptar");
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // Every SqlException raised by either insert is reported as a duplicate user.
                await DisplayAlert("Mensaje", "Este usuario ya existe", "Aceptar");
            }
            catch (Exception)
            {
                await DisplayAlert("Mensaje", "Error inesperado", "Aceptar");
            }
        }

        //Metodo para verificar campos vacios
        private bool ComprobarCampos()
        {
            // Only exact empty strings count as missing; a field holding spaces passes.
            return !txtCedula.Text.Equals("") && !txtNombre.Text.Equals("") && 
                !txtApellido.Text.Equals("") && !txtContrasena.Text.Equals("") 
                && !txtDireccion.Text.Equals("") && !txtTelefono.Text.Equals("") ;
        }

        //metodo boton cancelar regresa a la vista principal
        private void BtnCancelar_Clicked(object sender, EventArgs e)
        {
                ((NavigationPage)Parent).PopToRootAsync();

        }
        
        ///////////cedula metodos

        internal static Boolean VerificaIdentificacion(String identificacion)
        {
            // Stays false unless one of the three routines accepts the digits.
            Boolean resultadoVerificacionIdentificacion = false;
            Char[] digitosIdentidad = new Char[13];
            // The length is checked before trimming, so surrounding spaces count toward the 10
            // characters.
            if (identificacion.Length >= 10)
            {
                //cuando llega aqui si es cedula o ruc
                digitosIdentidad = identificacion.Trim().ToCharArray();
                // The first two characters must form a number from 1 to 24. A non-digit makes
                // Int32.Parse throw FormatException, which the save handler reports as an
                // unexpected error.
                Int32 iProvincia = Int32.Parse(digitosIdentidad[0].ToString() + digitosIdentidad[1].ToString());

                if (iProvincia > 0 && iProvincia < 25)
                {//validar los dos primeros digitos
                    // A third digit of 0 to 5 goes to VerificaCedula, 6 to VerificaSectorPublico
                    // and 9 to VerificaPersonaJuridica.
                    if (Int32.Parse(digitosIdentidad[2].ToString()) < 6)
                    {
                        resultadoVerificacionIdentificacion = VerificaCedula(digitosIdentidad);
                    }
                    else if (Int32.Parse(digitosIdentidad[2].ToString()) == 6)
                    {
                        resultadoVerificacionIdentificacion = VerificaSectorPublico(digitosIdentidad);
                    }
                    else if (Int32.Parse(digitosIdentidad[2].ToString()) == 9)
                    {
                        resultadoVerificacionIdentificacion = VerificaPersonaJuridica(digitosIdentidad);
                    }
                }



            }
            return resultadoVerificacionIdentificacion;
        }



        public static Boolean VerificaCedula(Char[] validarCedula)
        {
            Int32 iSumaPar = 0, iSumaImpar = 0,
                iSumaTotal, iDigitoVerificador, iDigitoValidador;

            // Digits at indexes 0, 2, 4, 6 and 8 are doubled, and 9 is subtracted from any product
            // above 9. For example, 6 doubled is 12, which becomes 3.
            for (Int32 x = 0; x < 9; x += 2)
            {
                Int32 iProducto = 2 * int.Parse(validarCedula[x].ToString());
                if (iProducto > 9)
                {
                    iProducto -= 9;
                }
                iSumaPar += iProducto;
            }
            // Digits at indexes 1, 3, 5 and 7 are added unchanged.
            for (Int32 x = 1; x < 9; x += 2)
            {
                iSumaImpar += Int32.Parse(validarCedula[x].ToString());
            }
            iSumaTotal = iSumaPar + iSumaImpar;
            if (iSumaTotal % 10 != 0)
            {
                // The check digit is whatever brings the total up to the next multiple of 10. For
                // 1234567897 the sums are 23 and 20, the total 43 gives 7, and digit 9 is 7, so
                // the ID passes.
                iDigitoVerificador = 10 - (iSumaTotal % 10);
            }
            else
            {
                iDigitoVerificador = 0;
            }
            iDigitoValidador = Int32.Parse(validarCedula[9].ToString());
            if (iDigitoVerificador == iDigitoValidador)
            {
                return true;
            }
            return false;
        }

        public static Boolean VerificaPersonaJuridica(Char[] validarCedula)
        {
            Int32 iSumaTotal = 0, iDigitoVerificador, Residuo;
            Boolean resultadoVerificacionIdentificacion;
            Decimal dMultiplicando;

            // Digits at indexes 10 to 12 must not all be zero, so this routine needs at least 13
            // characters.
            dMultiplicando = Int32.Parse(validarCedula[10].ToString()) + Int32.Parse(validarCedula[11].ToString()) + Int32.Parse(validarCedula[12].ToString());
            if (dMultiplicando > 0)
            {
                // Each of the first nine digits is weighted by these coefficients and the products
                // are summed.
                Int32[] CoeficientesRUC = new Int32[9] { 4, 3, 2, 7, 6, 5, 4, 3, 2 };


                for (int x = 0; x < 9; x++)
                {
                    Residuo = Int32.Parse(validarCedula[x].ToString()) * CoeficientesRUC[x];
                    iSumaTotal += Residuo;

                }

                // A remainder of 0 expects check digit 0. A remainder of 1 is rejected outright,
                // and any other remainder r expects 11 - r. For example, a sum of 50 leaves 6 and
                // expects 5.
                if (iSumaTotal % 11 == 0)
                {
                    dMultiplicando = 0;
                }
                else
                {
                    if ((iSumaTotal % 11) == 1)
                    {
                        return false;
                    }
                    else
                    {
                        iSumaTotal = iSumaTotal % 11;
                        dMultiplicando = 11 - iSumaTotal;
                    }
                }

                // The check digit is at index 9, the tenth character.
                iDigitoVerificador = Int32.Parse(validarCedula[9].ToString());

                if (dMultiplicando == iDigitoVerificador)// Si! cumple la validacion
                {
                    resultadoVerificacionIdentificacion = true;
                }
                else
                {
                    resultadoVerificacionIdentificacion = false;
                }
            }
            else
            {
                resultadoVerificacionIdentificacion = false;
            }
            return resultadoVerificacionIdentificacion;

        }

        public static Boolean VerificaSectorPublico(Char[] validarCedula)
        {
            Int32 iSumaTotal = 0, iDigitoVerificador, Residuo;
            Boolean resultadoVerificacionIdentificacion;
            Decimal dMultiplicando;
            // Digits at indexes 9 to 12 must not all be zero, so at least 13 characters are read.
            dMultiplicando = Int32.Parse(validarCedula[9].ToString()) +
                Int32.Parse(validarCedula[10].ToString()) +
                Int32.Parse(validarCedula[11].ToString()) +
                Int32.Parse(validarCedula[12].ToString());

            if (dMultiplicando > 0)
            {
                // Only the first eight digits are weighted here, with one fewer coefficient than
                // the VerificaPersonaJuridica table.
                Int32[] CoeficientesRUC = new Int32[8] { 3, 2, 7, 6, 5, 4, 3, 2 };


                for (int x = 0; x < 8; x++)
                {
                    Residuo = Int32.Parse(validarCedula[x].ToString()) * CoeficientesRUC[x];
                    iSumaTotal += Residuo;
                }

                // This uses the same remainder rule as VerificaPersonaJuridica: 0 expects 0, 1 is
                // rejected, and any other r expects 11 - r.
                if (iSumaTotal % 11 == 0)
                {
                    dMultiplicando = 0;
                }
                else
                {
                    if ((iSumaTotal % 11) == 1)
                    {
                        return false;
                    }
                    else
                    {
                        iSumaTotal = iSumaTotal % 11;
                        dMultiplicando = 11 - iSumaTotal;
                    }
                }

                // The check digit sits at index 8, one place earlier than in the other two
                // routines.
                iDigitoVerificador = Int32.Parse(validarCedula[8].ToString());

                if (dMultiplicando == iDigitoVerificador)// Si! cumple la validacion
                {
                    resultadoVerificacionIdentificacion = true;
                }
                else
                {
                    resultadoVerificacionIdentificacion = false;
                }
            }
            else
            {
                resultadoVerificacionIdentificacion = false;
            }
            return resultadoVerificacionIdentificacion;

        }
    }
}

-- prc_gen_mantenimiento_proveedor (clsProveedor): proveedores, comunes a las empresas (tabla gen_proveedor).
-- Sentencias: SELECT_TIPO (los proveedores en el estado intEstado, para un combo).
DELIMITER //
CREATE PROCEDURE prc_gen_mantenimiento_proveedor(
    IN varSentencia VARCHAR(50),
    IN intEstado INT)
BEGIN
    CASE
    WHEN varSentencia = 'SELECT_TIPO' THEN
        SELECT PRV_ID, PRV_RAZONSOCIAL FROM gen_proveedor WHERE PRV_ESTADO = intEstado ORDER BY PRV_RAZONSOCIAL;
    ELSE
        CALL prc_sentencia_desconocida('prc_gen_mantenimiento_proveedor', varSentencia);
    END CASE;
END //
DELIMITER ;

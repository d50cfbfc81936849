-- prc_ptv_mantenimiento_u_medida (clsUMedida): unidades de medida de la empresa.
-- Sentencias: SELECT_TIPO (por estado), SELECT_POR_PRODUCTO (las unidades en que se vende el producto intID,
-- por el estado de su unidad de venta).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_u_medida(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intEstado INT)
BEGIN
    CASE varSentencia
    WHEN 'SELECT_TIPO' THEN
        SELECT UDM_ID, UDM_DESCRIPCION FROM ptv_unidad_medida WHERE UDM_EMP_ID = intEmpID AND UDM_ESTADO = intEstado
        ORDER BY UDM_DESCRIPCION;
    WHEN 'SELECT_POR_PRODUCTO' THEN
        SELECT DISTINCT m.UDM_ID, m.UDM_DESCRIPCION FROM ptv_producto_unidad u
        JOIN ptv_unidad_medida m ON m.UDM_ID = u.UDM_ID
        WHERE u.PRU_EMP_ID = intEmpID AND u.PRD_ID = intID AND u.PRU_ESTADO = intEstado
        ORDER BY m.UDM_DESCRIPCION;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_u_medida', varSentencia);
    END CASE;
END //
DELIMITER ;
